// Stand-ins for the native plugins' common SA.* types (no device here): the result and error models,
// the singleton base the plugins' managers share, the id counter, and the iOS notification centre,
// which prints what it was asked and answers a permission request at once with what the host set
// (ServiceHost.notificationsAllowed).
using System;
using UnityEngine;

namespace SA.Common.Models
{
	public class Result
	{
		internal Result() { }

		public bool IsSucceeded { get; internal set; }
	}

	public class Error
	{
		internal Error() { }
	}
}

namespace SA.Common.Pattern
{
	/// <summary>One instance per type, made on first use. The instances hold no state here.</summary>
	public abstract class Singleton<T> where T : class
	{
		static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null) instance = (T)Activator.CreateInstance(typeof(T), true);
				return instance;
			}
		}
	}
}

namespace SA.Common.Util
{
	public static class IdFactory
	{
		internal static int last;

		public static int NextId { get { return ++last; } }
	}
}

namespace SA.IOSNative.UserNotifications
{
	using SA.Common.Models;

	public static class NotificationCenter
	{
		public static void CancelAllNotifications() { EngineHost.print("[notifications] iOS: cancel all notifications"); }

		public static void RequestPermissions(Action<Result> callback)
		{
			EngineHost.print("[notifications] iOS: ask permission: " + (ServiceHost.notificationsAllowed ? "allowed" : "denied"));
			callback(new Result { IsSucceeded = ServiceHost.notificationsAllowed });
		}
	}
}
