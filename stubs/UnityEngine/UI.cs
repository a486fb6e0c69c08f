// Stand-in of the Unity engine, not Unity itself: the UI components, the navigation agent (no nav
// mesh: it goes straight), and the scene-management namespace.
namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
		public float fillAmount = 1;
	}

	public class Button : Behaviour
	{
		public Image image { get; set; }
	}

	public class Text : Behaviour
	{
		public string text = "";
	}

	public class InputField : Behaviour
	{
		public string text = "";
	}
}

namespace UnityEngine.AI
{
	// Goes straight at its speed toward its destination.
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f, stoppingDistance;
		public Vector3 destination { get; private set; }
		public bool hasPath { get; private set; }
		public bool pathPending => false;
		public Vector3 velocity { get; private set; }
		public float remainingDistance => hasPath ? Vector3.Distance(transform.position, destination) : 0;

		public bool SetDestination(Vector3 target)
		{
			if (!enabled || !gameObject.activeInHierarchy) return false;
			destination = target;
			hasPath = true;
			return true;
		}

		internal override void OnDisabled()
		{
			hasPath = false;
			velocity = Vector3.zero;
		}

		internal void Step(float dt)
		{
			if (!hasPath || dt <= 0) return;
			Vector3 from = transform.position;
			transform.position = Vector3.MoveTowards(from, destination, speed * dt);
			velocity = (transform.position - from) / dt;
			if (transform.position == destination) OnDisabled();
		}
	}

	public class NavMeshObstacle : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
	// The scripts import this namespace and call nothing in it.
	public static class SceneManager { }
}
