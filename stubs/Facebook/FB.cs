// Stands in for the Facebook SDK (Facebook.Unity): no Facebook account on this machine, so a login answers an error and nobody is signed in.
using System.Collections.Generic;

namespace Facebook.Unity
{
	public interface IResult { string Error { get; } bool Cancelled { get; } }
	public interface ILoginResult : IResult { }
	public delegate void FacebookDelegate<T>(T result) where T : IResult;
	class LoginResult : ILoginResult
	{
		public string Error => "Facebook login is not available on this machine";
		public bool Cancelled => false;
	}
	public static class FB
	{
		public static bool IsInitialized => false;
		public static bool IsLoggedIn => false;
		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null) => callback?.Invoke(new LoginResult());
	}
}
