using UnityEngine;

/// <summary>
/// The loading screen with its progress bar, and the smaller wait overlay shown while a server
/// request is out. Hide takes both away.
/// </summary>
public class Loading : MonoBehaviour
{
	private static Loading instance;

	public GameObject m_LoadingPanel;
	public UIProgressBar m_ProgressBar;
	public UILabel m_ProgressTxt;
	public GameObject m_WaitPanel;

	void Awake()
	{
		instance = this;
		Hide();
	}

	public static void Show()
	{
		ShowProgress(0f);
	}

	/// <summary>
	/// Shows the loading screen at progress, 0 to 1.
	/// </summary>
	public static void ShowProgress(float progress)
	{
		instance.m_LoadingPanel.SetActive(true);
		instance.m_ProgressBar.value = progress;
		instance.m_ProgressTxt.text = Mathf.RoundToInt(progress * 100f) + "%";
	}

	public static void WaitShow()
	{
		instance.m_WaitPanel.SetActive(true);
	}

	public static void Hide()
	{
		instance.m_LoadingPanel.SetActive(false);
		instance.m_WaitPanel.SetActive(false);
	}
}
