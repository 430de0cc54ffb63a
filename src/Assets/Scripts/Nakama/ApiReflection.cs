// Missing part of the generated api.proto code: its file descriptor, and the messages that the other parts name but do not hold.
#pragma warning disable 1591, 0612, 3021
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
using T = global::Google.Protobuf.Reflection.FieldDescriptorProto.Types.Type;
namespace Nakama {

  // The descriptor of api.proto, built from the fields that the parts in src read and write. Slots of messages that are not
  // in src stay empty ("Unknown<i>") so the parts' indexes hold; TopicId, UserPresence and Leaderboard take free slots.
  public static class ApiReflection {
    public static pbr::FileDescriptor Descriptor { get; }

    static ApiReflection() {
      var file = new pbr::FileDescriptorProto { Name = "api.proto", Package = "nakama", Syntax = "proto3" };
      for (int i = 0; i < 77; i++) file.MessageType.Add(new pbr::DescriptorProto { Name = "Unknown" + i });
      file.MessageType[43] = M("TopicId", null);
      file.MessageType[44] = M("UserPresence", null);
      file.MessageType[45] = M("TopicMessage", null, F("topic", 1, T.Message, ".nakama.TopicId"), F("user_id", 2, T.String),
          F("message_id", 3, T.String), F("created_at", 4, T.Int64), F("expires_at", 5, T.Int64), F("handle", 6, T.String),
          F("type", 7, T.Int64), F("data", 8, T.String));
      file.MessageType[46] = M("TTopicMessagesList", "id", F("user_id", 1, T.String, null, false, 0), F("room", 2, T.String, null, false, 0),
          F("group_id", 3, T.String, null, false, 0), F("cursor", 4, T.String), F("forward", 5, T.Bool), F("limit", 6, T.Int64));
      file.MessageType[47] = M("TTopicMessages", null, F("messages", 1, T.Message, ".nakama.TopicMessage", true), F("cursor", 2, T.String));
      file.MessageType[48] = M("TopicPresence", null, F("topic", 1, T.Message, ".nakama.TopicId"),
          F("joins", 2, T.Message, ".nakama.UserPresence", true), F("leaves", 3, T.Message, ".nakama.UserPresence", true));
      file.MessageType[66] = M("TStorageData", null, F("data", 1, T.Message, ".nakama.TStorageData.StorageData", true), F("cursor", 2, T.String));
      file.MessageType[66].NestedType.Add(M("StorageData", null, F("bucket", 1, T.String), F("collection", 2, T.String),
          F("record", 3, T.String), F("user_id", 4, T.String), F("value", 5, T.String), F("version", 6, T.String),
          F("permission_read", 7, T.Int32), F("permission_write", 8, T.Int32), F("created_at", 9, T.Int64),
          F("updated_at", 10, T.Int64), F("expires_at", 11, T.Int64)));
      file.MessageType[73] = M("Leaderboard", null);
      file.MessageType[74] = M("TLeaderboards", null, F("leaderboards", 1, T.Message, ".nakama.Leaderboard", true), F("cursor", 2, T.String));
      file.MessageType[75] = M("TLeaderboardRecordsWrite", null,
          F("records", 1, T.Message, ".nakama.TLeaderboardRecordsWrite.LeaderboardRecordWrite", true));
      file.MessageType[75].NestedType.Add(M("LeaderboardRecordWrite", "op", F("leaderboard_id", 1, T.String),
          F("incr", 2, T.Int64, null, false, 0), F("decr", 3, T.Int64, null, false, 0), F("set", 4, T.Int64, null, false, 0),
          F("best", 5, T.Int64, null, false, 0), F("location", 6, T.String), F("timezone", 7, T.String), F("metadata", 8, T.String)));
      file.MessageType[76] = M("TLeaderboardRecordsFetch", null, F("leaderboard_ids", 1, T.String, null, true), F("limit", 2, T.Int64),
          F("cursor", 3, T.String));
      var types = new pbr::GeneratedClrTypeInfo[file.MessageType.Count];
      for (int i = 0; i < types.Length; i++) types[i] = Info(file.MessageType[i], typeof(ApiReflection).Assembly.GetType("Nakama." + file.MessageType[i].Name));
      Descriptor = pbr::FileDescriptor.FromGeneratedCode(pb::MessageExtensions.ToByteArray(file), new pbr::FileDescriptor[0],
          new pbr::GeneratedClrTypeInfo(null, null, types));
    }

    static pbr::DescriptorProto M(string name, string oneof, params pbr::FieldDescriptorProto[] fields) {
      var m = new pbr::DescriptorProto { Name = name };
      if (oneof != null) m.OneofDecl.Add(new pbr::OneofDescriptorProto { Name = oneof });
      m.Field.Add(fields);
      return m;
    }

    static pbr::FieldDescriptorProto F(string name, int number, T type, string typeName = null, bool repeated = false, int oneof = -1) {
      var f = new pbr::FieldDescriptorProto { Name = name, Number = number, Type = type,
          Label = repeated ? pbr::FieldDescriptorProto.Types.Label.Repeated : pbr::FieldDescriptorProto.Types.Label.Optional };
      if (typeName != null) f.TypeName = typeName;
      if (oneof >= 0) f.OneofIndex = oneof;
      return f;
    }

    // The generated classes' property names are the fields' names in Pascal case.
    static string Pascal(string name) {
      var s = new global::System.Text.StringBuilder();
      bool upper = true;
      foreach (var c in name) {
        if (c == '_') upper = true;
        else { s.Append(upper ? char.ToUpperInvariant(c) : c); upper = false; }
      }
      return s.ToString();
    }

    static pbr::GeneratedClrTypeInfo Info(pbr::DescriptorProto m, global::System.Type type) {
      if (type == null) return null;
      var props = new string[m.Field.Count];
      for (int i = 0; i < props.Length; i++) props[i] = Pascal(m.Field[i].Name);
      var oneofs = new string[m.OneofDecl.Count];
      for (int i = 0; i < oneofs.Length; i++) oneofs[i] = Pascal(m.OneofDecl[i].Name);
      var nested = new pbr::GeneratedClrTypeInfo[m.NestedType.Count];
      for (int i = 0; i < nested.Length; i++) nested[i] = Info(m.NestedType[i], type.GetNestedType("Types")?.GetNestedType(m.NestedType[i].Name));
      var parser = (pb::MessageParser)type.GetProperty("Parser").GetValue(null);
      return new pbr::GeneratedClrTypeInfo(type, parser, props, oneofs, null, null, nested);
    }
  }

  // The next three are named by the parts but their fields are not in src: they are kept without fields.
  public sealed class TopicId : pb::IMessage<TopicId> {
    public static pb::MessageParser<TopicId> Parser { get; } = new pb::MessageParser<TopicId>(() => new TopicId());
    public static pbr::MessageDescriptor Descriptor => global::Nakama.ApiReflection.Descriptor.MessageTypes[43];
    pbr::MessageDescriptor pb::IMessage.Descriptor => Descriptor;
    public TopicId Clone() => new TopicId();
    public bool Equals(TopicId other) => other != null;
    public override bool Equals(object other) => Equals(other as TopicId);
    public override int GetHashCode() => 1;
    public void MergeFrom(TopicId other) { }
    public void MergeFrom(pb::CodedInputStream input) { while (input.ReadTag() != 0) input.SkipLastField(); }
    public void WriteTo(pb::CodedOutputStream output) { }
    public int CalculateSize() => 0;
  }

  public sealed class UserPresence : pb::IMessage<UserPresence> {
    public static pb::MessageParser<UserPresence> Parser { get; } = new pb::MessageParser<UserPresence>(() => new UserPresence());
    public static pbr::MessageDescriptor Descriptor => global::Nakama.ApiReflection.Descriptor.MessageTypes[44];
    pbr::MessageDescriptor pb::IMessage.Descriptor => Descriptor;
    public UserPresence Clone() => new UserPresence();
    public bool Equals(UserPresence other) => other != null;
    public override bool Equals(object other) => Equals(other as UserPresence);
    public override int GetHashCode() => 1;
    public void MergeFrom(UserPresence other) { }
    public void MergeFrom(pb::CodedInputStream input) { while (input.ReadTag() != 0) input.SkipLastField(); }
    public void WriteTo(pb::CodedOutputStream output) { }
    public int CalculateSize() => 0;
  }

  public sealed class Leaderboard : pb::IMessage<Leaderboard> {
    public static pb::MessageParser<Leaderboard> Parser { get; } = new pb::MessageParser<Leaderboard>(() => new Leaderboard());
    public static pbr::MessageDescriptor Descriptor => global::Nakama.ApiReflection.Descriptor.MessageTypes[73];
    pbr::MessageDescriptor pb::IMessage.Descriptor => Descriptor;
    public Leaderboard Clone() => new Leaderboard();
    public bool Equals(Leaderboard other) => other != null;
    public override bool Equals(object other) => Equals(other as Leaderboard);
    public override int GetHashCode() => 1;
    public void MergeFrom(Leaderboard other) { }
    public void MergeFrom(pb::CodedInputStream input) { while (input.ReadTag() != 0) input.SkipLastField(); }
    public void WriteTo(pb::CodedOutputStream output) { }
    public int CalculateSize() => 0;
  }
}
