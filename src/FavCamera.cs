/*
 * Moves the camera across a three-stop prize shelf. Horizontal drags snap it to the left, middle
 * or right stop. A tap raycasts into the scene and either loads the mini-game for the qian object
 * or asks Fav, on the same GameObject, to open that prize's popup. Opening a popup flies the
 * camera to the prize and spins it. ResetCamera, called on drag end or sent by Fav when a popup
 * closes, returns the camera and queues the prize to spin back to its saved angle. The static
 * isPopup flag and PlayRecord.isDrag gate taps and drags between the two classes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FavCamera : MonoBehaviour
{
    public enum FavPosition
    {
        Left,
        Middel,
        Right
    }

    private FavPosition Current;
    /// <summary>
    /// Indexed by (int)Current, so its order follows FavPosition. TargetCube is indexed the same
    /// way and needs at least three entries.
    /// </summary>
    private Vector3[] cameraOrigin = new Vector3[] {
        new Vector3(22f, 174f, -210f),
        new Vector3(170f, 174f, -210f),
        new Vector3(320f, 174f, -210f)
    };

    private Coroutine LookCoro;

    public Transform[] TargetCube;
    public static bool isPopup = false;

    private SlerpLookAt SLA;
    private Transform RotateTarget;
    /// <summary>
    /// RotateBox and RotateValue are parallel lists of prizes spinning back and the y angle each
    /// should stop at. Finished entries are set to null rather than removed, so the two lists keep
    /// matching indices.
    /// </summary>
    private List<Transform> RotateBox;
    private List<float> RotateValue;
    private float TargetValue;

    private float delta_offset;
    private Quaternion rotationOrigin;

    void Start()
    {
        Current = FavPosition.Middel;
        rotationOrigin = transform.localRotation;
        SLA = GetComponent<SlerpLookAt>();
        // The qian object is hidden once MiniPlaytime reaches 6, so it can no longer be tapped.
        if (GameDataManager.gameData.MiniPlaytime >= 6) {
            GameObject.Find ("qian").SetActive (false);
        }
        RotateBox = new List<Transform> ();
        RotateValue = new List<float> ();
        isPopup = false;
    }
    void OnEnable()
    {
        FingerGestures.OnFingerUp += OnFingerUp;
        FingerGestures.OnFingerDragMove += OnFingerDragMove;
        FingerGestures.OnFingerDragEnd += OnFingerDragEnd;
    }

    void OnDisable()
    {
        FingerGestures.OnFingerUp -= OnFingerUp;
        FingerGestures.OnFingerDragMove -= OnFingerDragMove;
        FingerGestures.OnFingerDragEnd -= OnFingerDragEnd;
    }

    private void OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
    {
		// Taps count only when no drag is running, no popup is open, and SlerpLookAt is active.
		// The last is false for 0.7 seconds after each ResetCamera.
		if (!PlayRecord.isDrag && !isPopup && SLA.islookat)
		{		
	        Ray movePosition = Camera.main.ScreenPointToRay(fingerPos);
	        RaycastHit hit;
	        if (Physics.Raycast(movePosition, out hit))
	        {
	            if (hit.collider.gameObject.name.Contains("qian"))
	            {
	                Application.LoadLevel("MiniGame");                
	            }
	            else
	            {                
					isPopup = true;
	                this.SendMessage("RefreshPopup", hit.collider.gameObject.name);
					if (LookCoro != null)
					{
						StopCoroutine(LookCoro);
					}
					SLA.islookat = false;
					// The camera flies to a point 20 below and 90 in front of the tapped prize
					// over one second while look-at is off.
					iTween.MoveTo(gameObject, hit.collider.transform.position - new Vector3(0,20,90), 1);
					RotateTarget = hit.collider.transform;
					// The prize's starting y angle is saved so it can be spun back to that angle
					// after the popup closes; a prize still spinning back keeps the angle it was
					// heading for, and leaves the spin-back list.
					int back = RotateBox.IndexOf(RotateTarget);
					TargetValue = back >= 0 ? RotateValue[back] : hit.transform.eulerAngles.y;
					if (back >= 0) RotateBox[back] = null;
				}
			}
		}
    }

    void Update()
    {
		if (RotateTarget != null)
		{
			RotateTarget.Rotate(new Vector3(0,-80f * Time.deltaTime,0),Space.World);
		}
		for (int i = RotateBox.Count - 1; i >= 0; i--)
		{
			Transform t = RotateBox[i];
			float f = RotateValue[i];
			if (t!=null)
			{
				// Spin-back continues at 80 degrees per second until the angle is within 5 degrees
				// of the saved value, then snaps to it. With a saved 90, it stops anywhere in
				// 85..95 and is set to exactly 90.
				if (t.eulerAngles.y < f - 5f || t.eulerAngles.y > f + 5f)
				{
					t.Rotate(new Vector3(0,-80f * Time.deltaTime,0),Space.World);
				}
				else
				{
					t.eulerAngles = new Vector3(t.eulerAngles.x,f,t.eulerAngles.z);
				    RotateBox[i] = null;
				}
			}
		}
    }

    #region Drag
    private void OnFingerDragEnd(int fingerIndex, Vector2 fingerPos)
    {
        if (!isPopup)
        {
            // delta_offset adds up the negated horizontal finger movement. A drag of 60 pixels to
            // the left gives 60 and steps one stop right. Smaller drags return to the current
            // stop, and the enum is held within Left..Right.
            if (delta_offset > 50)
            {
                Current++;
                if (Current > FavPosition.Right)
                {
                    Current = FavPosition.Right;
                }
                
            }
            else if (delta_offset < -50)
            {
                Current--;
                if (Current < FavPosition.Left)
                {
                    Current = FavPosition.Left;
                }
            }

            delta_offset = 0;
            ResetCamera();
            PlayRecord.isDrag = false;
        }        
    }

    private void OnFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta)
    {
        if (!isPopup)
        {
            PlayRecord.isDrag = true;
            delta_offset -= delta.x;
            // The camera moves a quarter of the finger's movement. Past x 0 or x 350 it is tweened
            // back to the nearest end stop.
            transform.position += new Vector3((-delta.x) / 4f, 0, 0);
            if (transform.position.x < 0)
            {
                iTween.MoveTo(gameObject, cameraOrigin[0], 1);
            }

            if (transform.position.x > 350f)
            {
                iTween.MoveTo(gameObject, cameraOrigin[2], 1);
            }
        }        
    }
    #endregion

    /// <summary>
    /// Besides moving home, this hands the current spinning prize to the spin-back lists. It then
    /// restarts the look-at timer that also re-enables taps.
    /// </summary>
    public void ResetCamera()
    {
        iTween.MoveTo(gameObject, cameraOrigin[(int)Current], 1);
        transform.localRotation = rotationOrigin;
        SLA.target = TargetCube[(int)Current];
		if (RotateTarget != null)
		{
			RotateBox.Add(RotateTarget);
			RotateValue.Add(TargetValue);
			RotateTarget = null;
		}
		LookCoro = StartCoroutine(SetSLA());
    }

	IEnumerator SetSLA()
	{
		yield return new WaitForSeconds(0.7f);
		SLA.islookat = true;
	}
}
