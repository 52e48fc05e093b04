// Stand-ins for the native plugin's Android permission types (no device here): a request prints one
// line and is answered at once with what the host or a test set in ServiceHost.granted (denied unless
// set); IsPermissionGranted answers from the same set.
using System;
using System.Collections.Generic;
using SA.Common.Pattern;
using UnityEngine;

public enum AN_Permission { CAMERA, RECORD_AUDIO, WRITE_EXTERNAL_STORAGE }

public enum AN_PermissionState { PERMISSION_DENIED, PERMISSION_GRANTED }

public class AN_GrantPermissionsResult
{
	internal AN_GrantPermissionsResult() { }

	public Dictionary<AN_Permission, AN_PermissionState> RequestedPermissionsState { get; } = new Dictionary<AN_Permission, AN_PermissionState>();
}

public class PermissionsManager : Singleton<PermissionsManager>
{
	public static event Action<AN_GrantPermissionsResult> ActionPermissionsRequestCompleted;

	PermissionsManager() { }

	public static bool IsPermissionGranted(AN_Permission permission) { return ServiceHost.granted.Contains(permission); }

	public void RequestPermissions(params AN_Permission[] permissions)
	{
		var result = new AN_GrantPermissionsResult();
		var asked = new List<string>();
		foreach (AN_Permission p in permissions)
		{
			bool granted = IsPermissionGranted(p);
			result.RequestedPermissionsState[p] = granted ? AN_PermissionState.PERMISSION_GRANTED : AN_PermissionState.PERMISSION_DENIED;
			asked.Add(p + (granted ? " granted" : " denied"));
		}
		EngineHost.print("[permissions] request " + string.Join(", ", asked));
		ActionPermissionsRequestCompleted?.Invoke(result);
	}

	internal static void forgetSubscribers() { ActionPermissionsRequestCompleted = null; }
}
