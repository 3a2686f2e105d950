using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Snaps a horizontally scrolling panel to evenly spaced pages once the drag ends or a swipe button
/// is pressed.
/// </summary>
public class ScrollController : MonoBehaviour
{

    private RectTransform panelTransform;
    private ScrollRect scrolRect;
    private float offset;
    private Vector2 newAnchoredPosition;
    private bool bIsmouseUP = false;
    private bool  leftSwiped = false;
    private bool rightSwiped = false;
    public int numberOfIntrestPoints = 5;
    public float minXPos;
    public float maxXPos;
    bool isInitialized;




    // Use this for initialization
    void Start()
    {
        Init();
    }

    public void Init()
    {
        scrolRect = this.GetComponent<ScrollRect>();
        panelTransform = scrolRect.content;

        // Page width; e.g. a 2500 px content width with 5 points gives 500 px per page.
        offset = panelTransform.rect.width / numberOfIntrestPoints;
        newAnchoredPosition = panelTransform.anchoredPosition;
        maxXPos = panelTransform.anchoredPosition.x;
        // The leftmost allowed position is one page short of the full width, so the last page
        // stays in view: with max 0, width 2500 and offset 500, min is -2000.
        minXPos = maxXPos - panelTransform.rect.width + offset;
        isInitialized = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Init must run first; until then scrolRect and offset are unset.
        if (!isInitialized)
        {
            return;
        }

        //on Mouse Up
        if (Input.GetMouseButtonUp(0))
        {
            bIsmouseUP = true;
        }

        //update value
        if (bIsmouseUP)
        {
            //check for a velocity threshhold

            if (Mathf.Abs(scrolRect.velocity.x) < 1050)
            {

                //reset flag
                bIsmouseUP = false;

                float targetXPos;

                //if nav menu is open
                if (panelTransform.anchoredPosition.x <= 0)
                {
                    //check for the amount beside an interest points

                    //have not pass an interest point
                    if (Mathf.Abs(panelTransform.anchoredPosition.x % offset) > offset / 2f)
                    {
                        //swipe to left
                        targetXPos = Mathf.Ceil(panelTransform.anchoredPosition.x / offset) * offset - offset;
                    }
                    else
                    {
                        //swipe to right
                        targetXPos = Mathf.Ceil(panelTransform.anchoredPosition.x / offset) * offset;
                    }

                }
                else
                {
                    //check for the amount beside an interest points

                    //have not pass an interest point
                    if (Mathf.Abs(panelTransform.anchoredPosition.x % offset) < offset / 2f)
                    {
                        //swipe to left
                        targetXPos = Mathf.Floor(panelTransform.anchoredPosition.x / offset) * offset;
                    }
                    else
                    {
                        //swipe to right
                        targetXPos = Mathf.Floor(panelTransform.anchoredPosition.x / offset) * offset + offset;
                    }
                   
                }

                //if swiped by button
                if ( leftSwiped)
                {
                    // A button press moves one page beyond the snapped page; the flag is cleared
                    // so it applies once.
                    targetXPos += offset;
                    leftSwiped = false;

                }
                else if ( rightSwiped)
                {
                    targetXPos -= offset;
                    rightSwiped = false;
                }

                //clamp value
                targetXPos = Mathf.Clamp(targetXPos, minXPos, maxXPos);

                //apply new position
                newAnchoredPosition = new Vector2(targetXPos, panelTransform.anchoredPosition.y);
            }
        }

        //if not pressing, then stop movement
        if (!Input.GetMouseButton(0))
        {
            //stop swiping
            if (Mathf.Abs(scrolRect.velocity.x) < 1050)
            {
                //stop movemnet
                scrolRect.velocity = Vector2.zero;
                // Eases 20% of the remaining distance each frame, so the approach slows as it
                // nears the target.
                panelTransform.anchoredPosition = Vector2.Lerp(panelTransform.anchoredPosition, newAnchoredPosition, 0.2f);
            }
        }

    }

    void onValueChanged()
    {
        print("onValueChanged");
    }

    public void MainPanleShiftState(bool moveLeft)
    {

        if (moveLeft)
            leftSwiped = true;

        else
            rightSwiped = true;

        // Reuses the release path so Update computes the new target on the next frame.
        bIsmouseUP = true;
    }

}
