// Host program: the caller's side of the StandardAssets library example (AssetsScene): a small state
// machine over a mover, a printed touch pick, a track set at once, and a scene loader.
using StandardAssets.AI;
using StandardAssets.Audio;
using StandardAssets.InitSystem;
using StandardAssets.MotionInput;
using UnityEngine;

namespace Host
{
    /// <summary>A state of the mover's machine; the machine enters only the states it moves to.</summary>
    abstract class MoverState : BehaviourState<Mover2DBase>
    {
        public override void OnEnter(Mover2DBase mover)
        {
            Debug.Log(string.Format("mover: {0} at velocity {1}", name, mover.velocity));
        }
    }

    /// <summary>Adds velocity every physics step until the mover's speed limit is reached.</summary>
    sealed class Accelerate : MoverState
    {
        [SerializeField] private Vector2 step;
        [SerializeField] private MoverState next;

        public override BehaviourState<Mover2DBase> OnFixedUpdate(Mover2DBase mover)
        {
            mover.AddVelocity(step);
            return mover.velocity.magnitude >= mover.maxVelocity ? next : null;
        }
    }

    /// <summary>Stops the mover: a zero speed limit puts its body to sleep.</summary>
    sealed class Brake : MoverState
    {
        public override void OnEnter(Mover2DBase mover)
        {
            base.OnEnter(mover);
            mover.maxVelocity = 0;
        }

        public override BehaviourState<Mover2DBase> OnUpdate(Mover2DBase mover)
        {
            if (!stopped && mover.velocity == Vector2.zero)
            {
                stopped = true;
                Debug.Log("mover: stopped");
            }
            return null;
        }

        private bool stopped;
    }

    sealed class MoverMachine : BehaviourSM<MoverState, Mover2DBase>
    {
        protected override Mover2DBase data
        {
            get { return GetComponent<Mover2DBase>(); }
        }
    }

    /// <summary>Prints the touch picks, sets the track at once and loads a scene on request.</summary>
    sealed class AssetsExample : MonoBehaviour
    {
        [SerializeField] private DiscreteMotionBase pick;
        [SerializeField] private TrackManagerBase trackManager;
        [SerializeField] private AudioClip track;
        [SerializeField] private InitializableSystem loader;

        private void Start()
        {
            pick.MotionCompleteEvent += x => Debug.Log("picked " + x.selectedObject.name);
            trackManager.SetTrackImmediately(track);
            loader.ProgressChangedEvent += x => Debug.Log("loading " + x);
            loader.InitCompleteEvent += x => Debug.Log("loaded " + x);
        }

        public void LoadScene()
        {
            loader.Init();
        }
    }
}
