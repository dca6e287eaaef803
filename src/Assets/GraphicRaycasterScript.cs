/*
 * Uses the canvas `GraphicRaycaster` to drag across UI word buttons, following the same flow as
 * the 2D word input. While the button is held and the game is in state 0 off the map, `Drag`
 * collects UI hits, marks unmatched word buttons as touched, sends their letters to the manager
 * and extends a line. On release, `DropItem` clears the touched flags, triggers validation and
 * resets the line.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GraphicRaycasterScript : MonoBehaviour
{
	GraphicRaycaster m_Raycaster;
	PointerEventData m_PointerEventData;
	EventSystem m_EventSystem;
	bool draggingItem = false;
	GameObject draggedObject;
	[SerializeField] private GameManagerScript gmmaneder;
	[SerializeField] private LineRenderer line;
	LineRenderer drawline;
	int wrdtouch = 0;

	void Start()
	{
		//Fetch the Raycaster from the GameObject (the Canvas)
		m_Raycaster = GetComponent<GraphicRaycaster>();
		//Fetch the Event System from the Scene
		m_EventSystem = GetComponent<EventSystem>();
		drawline = Instantiate(line);
		drawline.positionCount = 0;

	}

	private void Update()
	{
		// This handler is stricter than the 2D one: only state 0, and never while the map is
		// shown.
		if (gmmaneder.getGameState() == 0 && !gmmaneder.isInMapOrNot())
		{

			if (HasInput)
			{
				Drag();
			}
			else if (draggingItem)
			{
				DropItem();
			}
		}
	}

	private Vector2 CurrentTouchPosition {
		get {
			return Camera.main.ScreenToWorldPoint(Input.mousePosition);
		}
		}


	void Drag()
	{
		Vector2 curPos = CurrentTouchPosition;
		updateline(curPos);
		// A fresh pointer event is built each frame from the current mouse position, because the
		// raycaster needs a position to test against.
		m_PointerEventData = new PointerEventData(m_EventSystem);
		m_PointerEventData.position = Input.mousePosition;

		//Create a list of Raycast Results
		List<RaycastResult> results = new List<RaycastResult>();

		//Raycast using the Graphics Raycaster and mouse click position
		m_Raycaster.Raycast(m_PointerEventData, results);

		// Every UI hit is processed, so several word buttons under the pointer can be added in one
		// frame.
		foreach (RaycastResult result in results)
		{
			if (result.gameObject.tag == "word")
			{
				draggingItem = true;
				draggedObject = result.gameObject;
				for (int i = 0; i < gmmaneder.getWrdBtn().Count; i++)
				{
					WordScript drg = gmmaneder.getWrdBtn()[i].GetComponent<WordScript>();
					if (draggedObject.name == drg.getNumWrd().ToString() && !drg.isTouched())
					{
						drg.setTouched(true);
						gmmaneder.UpdateTxt(drg.getHarf());
						startline(draggedObject.transform.position, curPos);
					}
				}


			}
		}

	}

	bool HasInput
	{
		get
		{
			return Input.GetKey(KeyCode.Mouse0);
		}
	}

	void DropItem()
	{
		// The button colour is never changed here, so only the touched flags need resetting.
		draggingItem = false;
		for (int i = 0; i < gmmaneder.getWrdBtn().Count; i++)
		{
			WordScript drg = gmmaneder.getWrdBtn()[i].GetComponent<WordScript>();
			drg.setTouched(false);
		}
		gmmaneder.checkValid();
		drawline.positionCount = 0;
		wrdtouch = 0;
	}
	/// <summary>
	/// Uses the same vertex scheme: the first word writes indices 0 and 1, each later word writes
	/// `wrdtouch - 1` and `wrdtouch`, and `updateline` moves the last index to the pointer.
	/// </summary>
	void startline(Vector3 vc1,Vector3 vc2)
	{
		if (drawline.positionCount == 0)
		{

			wrdtouch++;
			drawline.positionCount = wrdtouch + 1;
			drawline.SetPosition(0, vc1);

			drawline.SetPosition(1, vc1);
		}
		else
		{
			wrdtouch++;
			drawline.positionCount = wrdtouch+1;
			drawline.SetPosition(wrdtouch, vc1);
			drawline.SetPosition(wrdtouch - 1, vc1);

		}
	}

	void updateline(Vector3 vc2)
	{
		if (drawline.positionCount > 0)
		{

			
			drawline.SetPosition(wrdtouch, vc2);

		}
	}
}
