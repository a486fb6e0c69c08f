using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a clean engine; the tests run one at a time.</summary>
public abstract class EngineTest
{
	protected EngineTest()
	{
		Host.Reset();
	}

	/// <summary>Sets a serialized private field, as the scene would.</summary>
	protected static void Set(object component, string field, object value) =>
		component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);

	protected static void Press(KeyCode key)
	{
		Input.SetKey(key, true);
		Host.Frame();
		Input.SetKey(key, false);
	}
}
