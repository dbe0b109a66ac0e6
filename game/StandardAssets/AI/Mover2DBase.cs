/*
 * Declares the velocity, speed cap and axis-freeze controls that a 2D mover exposes, and stores
 * the speed cap set in the inspector, limited to 0 through 500.
 */
using System;
using UnityEngine;

namespace StandardAssets.AI
{
	public abstract class Mover2DBase : MonoBehaviour
	{
		[SerializeField]
		[Header("Speed block"), Range(0, MaxMaxVelocity)]
		protected float _maxVelocity = DefaultMaxVelocity;

		private const float DefaultMaxVelocity = 10;
		public const float MaxMaxVelocity = 500;
		
		public abstract Vector2 velocity { get; set; }
		public abstract float maxVelocity { get; set; }
		public abstract void AddVelocity (Vector2 velocity);

		public abstract bool freezeX { get; set; }
		public abstract bool freezeY { get; set; }
	}
}
