/*
 * Moves the object down Fallspeed units a second in local space; once below EndY it respawns at a
 * random x between -12.5 and 12.5, slightly above StartY.
 */
using UnityEngine;

public class MoveRightToLeft : MonoBehaviour
{
    public float Fallspeed = 10f;
    public float StartY = 15f;
    public float EndY = -15f;

    void Update()
    {
        transform.localPosition -= new Vector3(0, Time.deltaTime * Fallspeed, 0);

        if (transform.localPosition.y < EndY)
        {
            transform.localPosition = new Vector3(Random.Range(-12.5f, 12.5f), StartY + Random.Range(0f, 5f), Random.Range(15f, 5f));
        }
    }
}
