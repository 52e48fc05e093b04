/*
 * Shakes the camera through shakeManager and checks that it moves off its start at once and is
 * exactly back there 0.6 s later, past the half second given. Tests run one at a time because they
 * all share EngineHost's static state.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class engineTests
{
	[Fact]
	public void shakeManagerShakesTheCameraForItsDurationThenPutsItBack()
	{
		EngineHost.reset(Path.GetTempFileName());
		EngineHost.echo = false;
		Transform cam = null;
		EngineHost.load("main", () =>
		{
			cam = new GameObject("camera").transform;
			cam.localPosition = new Vector3(0f, 2f, -8f);
			new GameObject("shake").AddComponent<shakeManager>().cameraObject = cam;
		});
		EngineHost.step(1);
		shakeManager.Shake(0.5f, 0.5f);
		EngineHost.step(1);
		Assert.NotEqual(new Vector3(0f, 2f, -8f), cam.localPosition);
		EngineHost.wait(0.6f);
		Assert.Equal(new Vector3(0f, 2f, -8f), cam.localPosition);
		Assert.Empty(EngineHost.errors);
	}
}
