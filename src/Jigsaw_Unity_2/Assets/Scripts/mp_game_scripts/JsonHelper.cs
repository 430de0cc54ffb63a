using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;

// JSON text of a list, as a storage update's field value (Unity's JsonUtility can't write a bare list).
public static class JsonHelper
{
    public static string listToJson<T>(List<T> list)
    {
        return JsonWriter.Serialize(list);
    }
}
