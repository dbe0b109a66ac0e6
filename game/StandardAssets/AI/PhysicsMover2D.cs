/*
 * Moves a Rigidbody2D under a speed cap: AddVelocity calls add up between physics steps, and each
 * FixedUpdate applies the sum, clamps the speed and clears the sum. Dynamic bodies receive the sum
 * as an impulse; kinematic bodies have it added directly, with frozen axes zeroed. A cap of zero
 * puts the body to sleep instead.
 */
using UnityEngine;

namespace StandardAssets.AI
{
	[RequireComponent(typeof(Rigidbody2D))]
	[AddComponentMenu("StandardAssets/AI/PhysicsMover2D")]
	sealed class PhysicsMover2D : Mover2DBase
	{
		private Rigidbody2D body;
		private Vector2 velocityToAdd;

		private void Awake ()
		{
			body = GetComponent<Rigidbody2D> ();
		}

		private void OnDisable ()
		{
			// A kinematic body keeps its velocity with nothing to slow it, so the velocity is
			// zeroed when the mover is disabled.
			if (body.isKinematic)
			{
				body.velocity = Vector2.zero;
			}
		}

		private void OnEnable()
		{
			velocityToAdd = Vector2.zero;
		}

		public override bool freezeX 
		{
			get { return GetConstraintsFlag(RigidbodyConstraints2D.FreezePositionX); }
			set { SetConstraintsFlag (RigidbodyConstraints2D.FreezePositionX, value); }
		}

		public override bool freezeY 
		{
			get { return GetConstraintsFlag(RigidbodyConstraints2D.FreezePositionY); }
			set { SetConstraintsFlag (RigidbodyConstraints2D.FreezePositionY, value); }
		}

		public override float maxVelocity
		{
			get
			{
				return _maxVelocity;
			}
			set
			{
				// The value is clamped to 0..500; a positive value wakes the body, so a body put
				// to sleep by a zero cap moves again.
				_maxVelocity = VarRange.GetInRange (0f, MaxMaxVelocity, value);

				if (value > 0)
				{
					body.WakeUp ();
				}
			}
		}

		public override Vector2 velocity 
		{
			get { return body.velocity; }
			set { body.velocity = value; }
		}

		public override void AddVelocity (Vector2 velocity)
		{
			velocityToAdd += velocity;
		}
		
		void SetConstraintsFlag (RigidbodyConstraints2D flag, bool state)
		{
			// Sets or clears only the given bit and leaves the other constraints as they are.
			body.constraints = state ? body.constraints | flag : body.constraints & ~flag;
		}

		private bool GetConstraintsFlag (RigidbodyConstraints2D flag)
		{
			return (body.constraints & flag) == flag;
		}
		
		void FixedUpdate()
		{
			if (maxVelocity == 0)
			{
				body.Sleep();
			}
			else
			{
				UpdateBody ();
			}
			
			// The sum is cleared even when the body sleeps, so additions made while the cap is
			// zero are dropped.
			velocityToAdd = Vector2.zero; 
		}

		private void UpdateBody()
		{
			switch (body.bodyType)
			{
				case RigidbodyType2D.Dynamic:
					// An impulse of change times mass changes the velocity by exactly
					// velocityToAdd: with mass 2 and (1,0), the impulse is (2,0) and the change is
					// (1,0).
					body.AddForce(velocityToAdd * body.mass, ForceMode2D.Impulse);
					break;
				case RigidbodyType2D.Kinematic:
					velocity = velocity + velocityToAdd;
					if (freezeX)
					{
						body.velocity = Vector2.Scale (body.velocity, Vector2.up);
					}
					if (freezeY)
					{
						body.velocity = Vector2.Scale (body.velocity, Vector2.right);
					}
					break;
			}

			body.velocity = Vector2.ClampMagnitude (body.velocity, maxVelocity);
		}
	}
}
