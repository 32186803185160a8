// Stand-in for the Unity engine, written for this project: gravity, box colliders and the enter
// messages, with no bounce.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic; //Kinematic bodies are moved by scripts only
		internal readonly HashSet<Collider> inside = new HashSet<Collider>(); //Boxes the body is in
	}

	public class Collider : Component
	{
		public bool isTrigger; //Triggers send OnTriggerEnter, other boxes OnCollisionEnter
		public Vector3 size = new Vector3(1, 1, 1); //Axis-aligned box around the transform

		internal bool Contains(Vector3 point)
		{
			Vector3 d = point - transform.position;
			return System.Math.Abs(d.x) <= size.x / 2 && System.Math.Abs(d.y) <= size.y / 2 && System.Math.Abs(d.z) <= size.z / 2;
		}
	}

	public class Collision
	{
		public GameObject gameObject; //The object that was hit
	}

	static class Physics
	{
		static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);

		//Moves each body under gravity, then tells both sides of every box it has entered
		internal static void Step()
		{
			List<Collider> colliders = Engine.objects.SelectMany(o => o.components.OfType<Collider>()).ToList();
			foreach(Rigidbody body in Engine.objects.Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null).ToList())
			{
				float dt = Engine.step;
				if(!body.isKinematic)
				{
					body.transform.position = body.transform.position + body.velocity * dt + 0.5f * gravity * dt * dt;
					body.velocity = body.velocity + gravity * dt;
				}
				foreach(Collider box in colliders.Where(c => c.gameObject != body.gameObject))
				{
					// Only the body's position is tested, not its own collider's box, unlike
					// Unity, which overlaps both shapes.
					if(!box.Contains(body.transform.position))
					{
						body.inside.Remove(box);
					}
					else if(body.inside.Add(box)) //The body has just entered the box
					{
						if(box.isTrigger)
						{
							body.gameObject.Send("OnTriggerEnter", box);
							box.gameObject.Send("OnTriggerEnter", body.GetComponent<Collider>());
						}
						else
						{
							body.gameObject.Send("OnCollisionEnter", new Collision { gameObject = box.gameObject });
							box.gameObject.Send("OnCollisionEnter", new Collision { gameObject = body.gameObject });
						}
					}
				}
			}
		}
	}
}
