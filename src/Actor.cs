using System;
using UnityEngine;

/// <summary>
/// Base of the monsters on the field: where on them a tap lands.
/// </summary>
public class Actor : MonoBehaviour
{
	/// <summary>
	/// A rectangle relative to the actor's position.
	/// </summary>
	[Serializable]
	public struct Box
	{
		public Vector2 Center;
		public Vector2 Size;
	}

	public Box hitbox;
}
