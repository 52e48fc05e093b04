// Stand-ins for the engine's physics types (Unity is not here): nothing is simulated. A Rigidbody holds
// what the scripts set (a force changes the velocity, MovePosition moves the object); contacts come
// from the host through EngineHost.touch.
namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionZ = 8, FreezePosition = 14 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public RigidbodyConstraints constraints;
		public float mass = 1f;
		public float maxAngularVelocity = 7f;
		public bool useGravity = true;

		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (mode == ForceMode.Impulse) force = force * (1f / mass);
			else if (mode == ForceMode.Acceleration) force = force * Time.deltaTime;
			velocity = velocity + force;
		}

		public void AddRelativeTorque(Vector3 torque, ForceMode mode)
		{
			if (mode == ForceMode.Acceleration) torque = torque * Time.deltaTime;
			angularVelocity = angularVelocity + torque;
			if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
		}

		public void MovePosition(Vector3 position) { transform.position = position; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class SphereCollider : Collider { }

	public class CapsuleCollider : Collider { }

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;

		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit { }
}
