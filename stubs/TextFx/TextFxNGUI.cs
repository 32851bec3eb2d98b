// Stand-in for the TextFx text-animation asset on NGUI: the label keeps its text, nothing animates.
namespace TextFx
{
	public class TextFxNGUI : UILabel
	{
		AnimationManager m_AnimationManager = new AnimationManager();

		public AnimationManager AnimationManager { get { return m_AnimationManager; } }
	}

	public class AnimationManager
	{
		public void PlayAnimation(float delay, int animationIndex) { }
	}
}
