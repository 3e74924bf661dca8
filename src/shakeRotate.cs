/*
 * Each frame, eases this object's z rotation toward the shared static angle rotate, turning the
 * other way when _gameControl.mirror is set and more slowly while _gameControl.slowmo is on.
 */
using UnityEngine;

public class shakeRotate : MonoBehaviour
{
    /// <summary>
    /// Slerp fraction per frame: 0.5 closes half the remaining angle each frame.
    /// </summary>
    public static float rotateFloat = 0.5f;
    
    public static float rotate;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        Quaternion target;

        if (!_gameControl.slowmo)
        {
            if (!_gameControl.mirror)
            {
                target = Quaternion.AngleAxis(rotate, Vector3.forward);
                gameObject.transform.rotation = Quaternion.Slerp(gameObject.transform.rotation, target, rotateFloat);
            }
            else
            {
                // Vector3.back reverses the axis, so a rotate of 10 turns like -10.
                target = Quaternion.AngleAxis(rotate, Vector3.back);
                gameObject.transform.rotation = Quaternion.Slerp(gameObject.transform.rotation, target, rotateFloat);
            }
        }
        else
        {
            // Slowmo ignores mirror and closes only 5% of the gap each frame.
            target = Quaternion.AngleAxis(rotate, Vector3.forward);
            gameObject.transform.rotation = Quaternion.Slerp(gameObject.transform.rotation, target, 0.05f);
        }
    }
}
