using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a new launch of the engine, with the log captured.
/// </summary>
public abstract class EngineTest : IDisposable
{
	private readonly TextWriter console = Console.Out;
	protected readonly StringWriter log = new StringWriter();

	protected EngineTest()
	{
		Host.Reset();
		Console.SetOut(log);
	}

	public virtual void Dispose()
	{
		Console.SetOut(console);
	}

	protected static void RunSeconds(float seconds, float deltaTime = 0.1f)
	{
		for (float t = 0; t < seconds - 1e-4f; t += deltaTime) Host.RunFrame(deltaTime);
	}

	/// <summary>
	/// An object whose components wake only once setup has set their fields.
	/// </summary>
	protected static T Add<T>(GameObject obj, Action<T> setup) where T : Component
	{
		bool active = obj.activeSelf;
		obj.SetActive(false);
		T component = obj.AddComponent<T>();
		setup(component);
		obj.SetActive(active);
		return component;
	}
}
