using UnityEngine;
using Xunit;

// The engine's scene and clock are static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EffectTests
{
	[Fact]
	public void LifetimeDestroyerRemovesItsObjectOnceLifeTimeHasPassed()
	{
		Host.Reset();
		GameObject smoke = new GameObject("Smoke");
		smoke.AddComponent<LifetimeDestroyer>().LifeTime = 0.5f;
		for (int i = 0; i < 15; i++)
			Host.Frame();
		Assert.NotNull(GameObject.Find("Smoke"));
		Host.Frame();
		Host.Frame();
		Assert.Null(GameObject.Find("Smoke"));
		Assert.True(smoke == null);
	}
}
