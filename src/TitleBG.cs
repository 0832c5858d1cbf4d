/*
 * Moves a UI element horizontally back and forth by speed units of world position each frame. It
 * heads left until x drops below 0, then right until x passes its starting x. With a start of 100
 * and speed 1, it runs between -1 and 101.
 */
using UnityEngine;

public class TitleBG : MonoBehaviour
{

    private Transform rectTransform;
    private Vector3 initPos;
    public float speed = 1f;
    private bool scrollRight;

    // Use this for initialization
    void Start()
    {
        // The RectTransform is stored as a plain Transform, because only position is used.
        rectTransform = this.gameObject.GetComponent<RectTransform>();

        initPos = rectTransform.position;
        scrollRight = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (rectTransform.position.x < 0f)
        {
            scrollRight = false;
        }
        if (rectTransform.position.x > initPos.x)
        {
            scrollRight = true;
        }
        if (scrollRight)
        {
            rectTransform.position += new Vector3(-speed, 0, 0);
        }
        else
        {
            rectTransform.position += new Vector3(speed, 0, 0);
        }
    }
}
