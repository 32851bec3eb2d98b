// Stand-in for Spine's Unity runtime: plays nothing, keeps the animation asked for.
using UnityEngine;
using Spine.Unity;

namespace Spine
{
	public class Skeleton
	{
		public void SetColor(Color color) { }
	}

	public class AnimationState
	{
		string m_Name;

		internal AnimationState(string name) { m_Name = name; }

		public TrackEntry GetCurrent(int trackIndex)
		{
			return trackIndex == 0 && !string.IsNullOrEmpty(m_Name) ? new TrackEntry(m_Name) : null;
		}
	}

	public class TrackEntry
	{
		string m_Name;

		internal TrackEntry(string name) { m_Name = name; }

		// There are no frames to play, so a clip is over as soon as it is set.
		public bool IsComplete { get { return true; } }

		public override string ToString() { return m_Name; }
	}
}

namespace Spine.Unity
{
	public class SkeletonAnimation : Behaviour
	{
		public bool loop;
		public string AnimationName;

		public Skeleton skeleton { get { return new Skeleton(); } }
		public AnimationState AnimationState { get { return new AnimationState(AnimationName); } }
	}

	public class SkeletonAnimator : Behaviour
	{
	}
}
