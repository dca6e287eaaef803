/*
 * Lets the player drag across 2D word tiles to build a word, and tap level or update buttons on
 * the map screen. Each frame `Update` asks the game manager whether input is allowed. While the
 * button is held, `Drag` raycasts under the pointer: it marks and tints the matching word button,
 * appends its letter through `UpdateTxt` and adds a vertex to the connecting line. On release,
 * `DropItem` resets every button, asks the manager to check the word and clears the line.
 * `draggingItem`, `clicked`, `wrdtouch` and `drawline` carry the gesture state between frames.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputWord : MonoBehaviour
{

    bool draggingItem = false;
    bool clicked = false;
    GameObject draggedObject;
    [SerializeField] private GameManagerScript gmmaneder;
    [SerializeField] private LineRenderer line;
    LineRenderer drawline;
    int wrdtouch = 0;
    /// <summary>
    /// Tint applied to a word button while it is part of the current drag; `DropItem` restores
    /// white.
    /// </summary>
    Color32 wrdColor = new Color32(255, 252, 144, 255);
    void Start()
    {
        // Works on its own copy of the serialized line so the referenced renderer is left
        // untouched; zero points means no gesture is in progress.
        drawline = Instantiate(line);
        drawline.positionCount = 0;
    }

    private void Update()
    {

        // Since && binds tighter than ||, input is handled when the state is 0, or when it is 10
        // and the help number is 1 or 2.
        if (gmmaneder.getGameState()==0 || gmmaneder.getGameState() == 10 && (gmmaneder.getHlpNum()==1 || gmmaneder.getHlpNum() == 2))
        {
            
            if (HasInput)
            {
                Drag();
            }
            else if (draggingItem || clicked)
            {

                DropItem();

            }
        }
        
    }

    private Vector2 CurrentTouchPosition {
        get {
            // Pointer position in world space, used both for raycasting and as the trailing line
            // vertex.
            return Camera.main.ScreenToWorldPoint(Input.mousePosition);

        }
    }

    void Drag()
    {
        Vector2 curPos = CurrentTouchPosition;
        updateline(curPos);
        RaycastHit2D[] inputHit = Physics2D.RaycastAll(curPos, curPos, 0.5f);
        if (inputHit.Length > 0)
        {
            RaycastHit2D hit = inputHit[0];

            if (hit.transform != null)
            {
                // Only the first hit is examined, so overlapping colliders resolve to whichever
                // the raycast reports first.
                if ( hit.transform.tag == "word")
                {
                    draggingItem = true;
                    draggedObject = hit.transform.gameObject;
                    for (int i = 0; i < gmmaneder.getWrdBtn().Count; i++)
                    {
                        WordScript drg = gmmaneder.getWrdBtn()[i].GetComponent<WordScript>();
                        // Buttons are matched by their object name equal to their number, and the
                        // `isTouched` check adds each letter at most once per drag.
                        if (draggedObject.name == drg.getNumWrd().ToString() && !drg.isTouched())
                        {
                            gmmaneder.getWrdBtn()[i].GetComponent<SpriteRenderer>().color = wrdColor;
                            drg.setTouched(true);
                            gmmaneder.UpdateTxt(drg.getHarf());
                            startline(draggedObject.transform.position, curPos);
                        }
                    }


                }

            }
            // A map tap fires once per press: `clicked` stays true until release, and any word
            // drag blocks it.
            if (hit.transform != null && gmmaneder.isInMapOrNot() == true && clicked==false && draggingItem ==false)
            {
                clicked = true;
                if (hit.transform.tag == "lvlBt")
                {
                    // The level button's name must parse as an int, or `int.Parse` throws.
                    gmmaneder.inBrd(int.Parse(hit.transform.name));
                }
                else if (hit.transform.tag == "lvlUpdate")
                {
                    gmmaneder.CheckNewVersion();

                }

            }
        }
        inputHit = null;
    }

    bool HasInput
    {
        get
        {
            return Input.GetMouseButton(0);
        }
    }

    void DropItem()
    {


        Debug.Log("DropItem ");
        // Clearing `clicked` lets the next press trigger a map button again.
        if (clicked == true)
        {
            clicked = false;

        }

        if (draggingItem)
        {
            draggingItem = false;
            for (int i = 0; i < gmmaneder.getWrdBtn().Count; i++)
            {
                WordScript drg = gmmaneder.getWrdBtn()[i].GetComponent<WordScript>();
                drg.setTouched(false);
                gmmaneder.getWrdBtn()[i].GetComponent<SpriteRenderer>().color = Color.white;
            }


            // Validation runs only after the touched flags and colours are reset, and before the
            // line is cleared.
            gmmaneder.checkValid();


            drawline.positionCount = 0;
            wrdtouch = 0;
        }
    }

    void startline(Vector3 vc1, Vector3 vc2)
    {
        // Word vertices are fixed at depth z = 5.
        vc1.z = 5f;
     

        // Trace: first word sets wrdtouch 1 and 2 points, both at the word; the second word sets
        // wrdtouch 2 and 3 points, overwriting index 1 with the second word and index 2 as the
        // tail.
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
            drawline.positionCount = wrdtouch + 1;
            drawline.SetPosition(wrdtouch, vc1);
            drawline.SetPosition(wrdtouch - 1, vc1);

        }
    }

    void updateline(Vector3 vc2)
    {
        if (drawline.positionCount > 0)
        {
            
            // Index `wrdtouch` is always the last point, so it follows the pointer between word
            // hits.
            drawline.SetPosition(wrdtouch, vc2);

        }
    }
}
