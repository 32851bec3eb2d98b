/*
 * Drives one wandering sheep sprite: Start calls Kanryou to pick a random pose and face icon, then
 * AILoop every 5 to 11 seconds either re-rolls the pose or sets a nearby destination that Update
 * moves toward each frame. Mouse input takes over from this: a press starts Drag, which moves the
 * sheep with the pointer if the button is still held after 0.3 seconds, while a quick click plays
 * Feed with a heart for two seconds through WaitTouch. The flags m_isDragged and m_isTouch are
 * shared by all these paths and pause both the wandering and AILoop. SetAnim and SetPhiz skip
 * calls that repeat the current state.
 */
using UnityEngine;
using System.Collections;

public class HeroSheepAI : MBehaviour {
	public enum SheepState
	{
		Run,
		Walk,
		Feed,
		Idel,
		Idel2,
		Sleep,
		Shock
	}
	public enum SheepPhiz
	{
		Close,
		Sleep,
		Heart,
		Sad,
		Phiz01,
		Phiz02,
		Phiz03,
		Phiz04,
		Phiz05,
		Phiz06,
		Phiz07,
		Phiz08,
		Phiz09,
		Phiz10,
		Phiz11,
		Phiz12
	}
	public Animator m_SA;
	public TextMesh m_SheepName;
	public SpriteRenderer m_PhizObj;
	public float m_Speed = 1;
	public string m_LayerName;

	private SpriteRenderer[] m_Renderers;

	private Vector3 m_Destination;

	/// <summary>
	/// Cached current state that SetAnim compares against; Update only moves the sheep while this
	/// is Run or Walk.
	/// </summary>
	private SheepState m_NowAnimatorState = SheepState.Idel;
	private bool m_isDragged;
	private bool m_isTouch;
	/// <summary>
	/// Starts as Close, the first enum member, and is compared by SetPhiz the same way
	/// m_NowAnimatorState is by SetAnim.
	/// </summary>
	private SheepPhiz m_NowPhiz;



	void Start()
	{
		Kanryou();
		StartCoroutine(AILoop());
	}
	// Update is called once per frame
	void Update () {
		if(m_NowAnimatorState == SheepState.Run || m_NowAnimatorState == SheepState.Walk)
		{
			
			if(m_isDragged == false && m_isTouch == false)
			{
				// Flips the body and the name label on x so the sheep faces the side its
				// destination is on.
				if(this.transform.position.x < m_Destination.x)
				{
					m_SheepName.transform.localScale = new Vector3(-1,1,1);
					this.transform.localScale = new Vector3(-1,1,1);
					
				}
				else
				{
					m_SheepName.transform.localScale = Vector3.one;
					this.transform.localScale = Vector3.one;
				}
				// ClampMagnitude caps each step at m_Speed * deltaTime, so with speed 1 at 60 fps
				// the sheep moves at most about 0.0167 units a frame and never overshoots.
				this.transform.position += Vector3.ClampMagnitude(m_Destination - this.transform.position,
				                                          m_Speed * Time.deltaTime);
				// Arrival means a squared distance under 0.1, about 0.316 units; switching to an
				// idle pose ends Run/Walk, which stops further movement.
				if((m_Destination - this.transform.position).sqrMagnitude< 0.1f)
				{
					if(Random.Range(0,2) == 0)
					{
					SetAnim(SheepState.Idel);
					}
					else
					{
						SetAnim(SheepState.Idel2);

					}
					SetPhiz(SheepPhiz.Close);
				}
				
			}
		}
	}

	IEnumerator AILoop()
	{

		while(true)
		{
			// Waits a random 5 to 11 seconds, then holds until neither a drag nor a touch reaction
			// is running.
			yield return new WaitForSeconds(Random.Range(5f,11f));
			yield return new WaitWhile(()=>{return m_isDragged || m_isTouch;});
			// The integer Range(0,20) returns 0 to 19, so values 0 to 4 give a 25% chance of
			// re-rolling the pose through Kanryou.
			if(Random.Range (0, 20) < 5)
			{


				Kanryou ();
				

			}
			else
			{
			// Picks a point within radius 2 of the sheep; it is used only if
			// MovePath.IsObjPosInHSPolygon accepts it, otherwise the sheep idles this round.
			var ranPos = Random.insideUnitCircle * 2;
			var wander = new Vector3(ranPos.x,ranPos.y,0) + this.transform.position;
			if(MovePath.IsObjPosInHSPolygon(wander))
			{

			
			m_Destination = wander;
			SetPhiz(SheepPhiz.Close);
			if(Random.Range(0,2) == 0)
			{
			SetAnim(SheepState.Run);
			}
			else
			{
					SetAnim(SheepState.Walk);

			}
			}
			else
			{
					SetAnim(SheepState.Idel);
					SetPhiz(SheepPhiz.Close);
				}
			}
		}

	}

	void OnMouseDown()
	{
		// Drag decides after a delay whether this press is a drag, so OnMouseUp can run before it.
		StartCoroutine(Drag(this.collider));

	}
	void OnMouseUp()
	{
		// m_isDragged is only set when Drag saw the button still held after 0.3 s, so a short
		// click takes the touch branch.
		if(m_isDragged)
		{
			// Restores the animator speed that Drag raised to 4.
			m_SA.speed = 1f;
			SetAnim(SheepState.Shock);
			SetPhiz (SheepPhiz.Phiz08);
			m_isDragged = false;

		}
		else
		{

			m_isTouch = true;
			SetAnim(SheepState.Feed);
			SetPhiz(SheepPhiz.Heart);
			StartCoroutine(WaitTouch());

		}
	}

	IEnumerator WaitTouch()
	{
	// Clearing m_isTouch after 2 seconds releases AILoop, Update and any Drag waiting on it.
	yield return new WaitForSeconds(2f);
	SetAnim(SheepState.Idel);
			SetPhiz(SheepPhiz.Close);
	m_isTouch = false;
	}

	IEnumerator Drag(Collider collider)
	{
		// The 0.3 s delay separates a click from a press-and-hold; the WaitWhile then holds off
		// while a touch reaction plays.
		yield return new WaitForSeconds(0.3f);
		yield return new WaitWhile(()=>{return m_isTouch;});
		if(Input.GetMouseButton(0))
		{
			m_isDragged = true;
			m_SA.speed = 4;
			SetAnim(SheepState.Run);
			SetPhiz(SheepPhiz.Close);
			
			// The sheep keeps its starting offset from the pointer: sheep at (1,0,0), pointer
			// starting at (0,0,0) and now at (2,1,0) gives (3,1,0).
			var dragPoint = this.transform.position;
			
			var beginMousePoint = GetMouseWorldPoint();
			while(Input.GetMouseButton(0))
			{
				
				var worldPoint = GetMouseWorldPoint();
				
				// Positions the polygon check rejects are skipped, so the sheep stays at its last
				// accepted spot.
				if(MovePath.IsObjPosInHSPolygon(dragPoint- beginMousePoint + worldPoint))
				{
				this.transform.position = dragPoint- beginMousePoint + worldPoint;
				}
				// One pass per frame until the button is released; OnMouseUp then resets speed,
				// state and m_isDragged.
				yield return null;
				
			}
		}
		
	}
	
	Vector3 GetMouseWorldPoint()
	{
		var camera = PxTapGameControl.instance.m_SheepCamera;
		var screenPoint = Input.mousePosition;
		// ScreenToWorldPoint needs a distance from the camera in z; the negated camera z is the
		// distance to the z = 0 plane when the camera faces along z.
		screenPoint.z = -camera.transform.position.z;
		var worldPoint = camera.ScreenToWorldPoint(screenPoint);
		return worldPoint;
	}
	
	public void Kanryou()
	{
		// Assigning ResetName refreshes the name label; the setter reads playerTitle itself.
		this.ResetName = PXSave.instance.playerTitle;
		// Every child sprite under the animator gets the m_LayerName sorting layer.
		m_Renderers = m_SA.gameObject.GetComponentsInChildren<SpriteRenderer>();
		for(int i = 0; i < m_Renderers.Length; i++)
		{
			m_Renderers[i].sortingLayerName = m_LayerName;
		}
		m_SA.gameObject.SetActive(true);
		// Range(0,4) gives 0 to 3: one case in four sleeps with the sleep icon, the rest pick an
		// awake pose plus one of Phiz01 to Phiz07 from Range(0,7).
		var r = Random.Range(0,4);
		if(r == 0)
		{
			SetAnim (SheepState.Sleep);
			SetPhiz(SheepPhiz.Sleep);

		}
		else
		{
			if(r == 1)
			{
				SetAnim (SheepState.Idel2);
			}
			else if(r == 2)
				{
				SetAnim (SheepState.Feed);
			}
			else
			{
				SetAnim (SheepState.Idel);
			}
		r = Random.Range(0,7);
		if(r==0)
		{
			SetPhiz(SheepPhiz.Phiz01);

		}
		else if(r==1)
		{
			SetPhiz(SheepPhiz.Phiz02);
			
		}
		else if(r==2)
		{
			SetPhiz(SheepPhiz.Phiz03);
			
		}
		else if(r==3)
			{
				SetPhiz(SheepPhiz.Phiz04);
				
			}
		else if(r==4)
		{
			SetPhiz(SheepPhiz.Phiz05);
			
		}
		else if(r==5)
		{
			SetPhiz(SheepPhiz.Phiz06);
			
		}
		else if(r==6)
		{
			SetPhiz(SheepPhiz.Phiz07);
			
		}
		}

	}
	

	public string ResetName
	{
		get
		{
			return this.m_SheepName.text;
		}
		set
		{
			// Writes the current playerTitle rather than the assigned value, so any assignment
			// re-reads the save.
			this.m_SheepName.text = PXSave.instance.playerTitle;
		}
	}
	public void SetAnim(SheepState i_State)
	{
		if(m_NowAnimatorState == i_State)
		{
			return;
		}
		// Each case sets one animator bool true and clears the other five; Idel and default clear
		// all six.
		switch(i_State)
		{
		case SheepState.Run:
			m_SA.SetBool("run", true);
			m_SA.SetBool("walk", false);
			m_SA.SetBool("feed", false);
			m_SA.SetBool("static2", false);
			m_SA.SetBool("couch", false);
			m_SA.SetBool("shock", false);
			break;
		case SheepState.Walk:
			m_SA.SetBool("run", false);
			m_SA.SetBool("walk", true);
			m_SA.SetBool("feed", false);
			m_SA.SetBool("static2", false);
			m_SA.SetBool("couch", false);
			m_SA.SetBool("shock", false);
			break;
		case SheepState.Feed:
			m_SA.SetBool("run", false);
			m_SA.SetBool("walk", false);
			m_SA.SetBool("feed", true);
			m_SA.SetBool("static2", false);
			m_SA.SetBool("couch", false);
			m_SA.SetBool("shock", false);
			break;
		case SheepState.Idel:
			m_SA.SetBool("run", false);
			m_SA.SetBool("walk", false);
			m_SA.SetBool("feed", false);
			m_SA.SetBool("static2", false);
			m_SA.SetBool("couch", false);
			m_SA.SetBool("shock", false);
			break;
		case SheepState.Idel2:
			m_SA.SetBool("run", false);
			m_SA.SetBool("walk", false);
			m_SA.SetBool("feed", false);
			m_SA.SetBool("static2", true);
			m_SA.SetBool("couch", false);
			m_SA.SetBool("shock", false);
			break;
		case SheepState.Sleep:
			m_SA.SetBool("run", false);
			m_SA.SetBool("walk", false);
			m_SA.SetBool("feed", false);
			m_SA.SetBool("static2", false);
			m_SA.SetBool("couch", true);
			m_SA.SetBool("shock", false);
			break;
		case SheepState.Shock:
			m_SA.SetBool("run", false);
			m_SA.SetBool("walk", false);
			m_SA.SetBool("feed", false);
			m_SA.SetBool("static2", false);
			m_SA.SetBool("couch", false);
			m_SA.SetBool("shock", true);
			break;
		default:
			m_SA.SetBool("run", false);
			m_SA.SetBool("walk", false);
			m_SA.SetBool("feed", false);
			m_SA.SetBool("static2", false);
			m_SA.SetBool("couch", false);
			m_SA.SetBool("shock", false);
			break;


		}
		m_NowAnimatorState = i_State;

	}
	public void SetPhiz(SheepPhiz i_Phiz)
	{
		if(m_NowPhiz == i_Phiz)
		{
			return;
		}
		switch(i_Phiz)
		{
		case SheepPhiz.Close:
			m_PhizObj.gameObject.SetActive(false);
			break;
		case SheepPhiz.Sleep:
			m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx04");
			break;
		case SheepPhiz.Heart:
			m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx_heart");
			break;
		case SheepPhiz.Sad:
			m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx_sad");
			break;
		case SheepPhiz.Phiz01:
			m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx05");
			break;
		case SheepPhiz.Phiz02:
			m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx06");
			break;
		case SheepPhiz.Phiz03:
			m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx07");
			break;
		case SheepPhiz.Phiz04:
			m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx08");
			break;
		case SheepPhiz.Phiz05:
			m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx10");
			break;
		case SheepPhiz.Phiz06:
			m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx11");
			break;
		case SheepPhiz.Phiz07:
			m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx12");
			break;
		case SheepPhiz.Phiz08:
			m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx13");
			break;
		case SheepPhiz.Phiz09:
			m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx14");
			break;
		case SheepPhiz.Phiz10:
			m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx15");
			break;
		case SheepPhiz.Phiz11:
			m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx16");
			break;
		case SheepPhiz.Phiz12:
			m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx17");
			break;
		default:
			m_PhizObj.gameObject.SetActive(false);
			break;
		}
		// Close hides the icon object, so every other icon must re-activate it after swapping the
		// sprite.
		if(i_Phiz != SheepPhiz.Close)
		{
			m_PhizObj.gameObject.SetActive(true);
		}

		m_NowPhiz = i_Phiz;
	}
}
