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

	/// <summary>A click at a point given in GUI coordinates (y down from the top).</summary>
	protected static void Click(float x, float guiY)
	{
		Input.mousePosition = new Vector3(x, Screen.height - guiY, 0);
		Input.SetMouseButton(0, true);
		Host.Frame();
		Input.SetMouseButton(0, false);
		Host.Frame();
	}

	protected static void Press(KeyCode key)
	{
		Input.SetKey(key, true);
		Host.Frame();
		Input.SetKey(key, false);
	}
}
