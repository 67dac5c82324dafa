using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
	[Fact]
	public void BackgroundScrollsAndWraps()
	{
		GameObject background = new GameObject("Background");
		background.AddComponent<BackgroundMove>();
		background.transform.position = new Vector3(0, 0, -203.8f);
		Engine.Step();
		Assert.Equal(-204.6f, background.transform.position.z, 3);
		Engine.Step();
		Assert.Equal(195f, background.transform.position.z);
	}
}
