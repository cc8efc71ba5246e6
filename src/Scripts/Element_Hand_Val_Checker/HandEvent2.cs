using UnityEngine;
public class HandEvent2 : MonoBehaviour
{
    public GameObject[] objHand;

    [SerializeField]
    private GameObject objectHand;

    private bool isPress;

    private Vector3 getPos = Vector3.zero;

    void InitHand()
    {
        for (int i = 0; i < objHand.Length; i++)
        {
            objHand[i].SetActive(false);
        }
    }

    /// <summary>
    /// objHand needs at least one entry; only the first hand stays visible.
    /// </summary>
    void OnEnable()
    {
        InitHand();
        objHand[0].SetActive(true);
    }

    void Start()
    {
        // Needs two ancestors above this object, otherwise this throws.
        objectHand = transform.parent.transform.parent.gameObject;
        
    }


    /// <summary>
    /// Atan2(dx, dy) measures from +Y; e.g. end to the right (1,0) gives 90°, negated to -90° about
    /// Z.
    /// </summary>
    public Quaternion GetRotFromVectors(Vector3 posStart, Vector3 posEnd)
    {
        return Quaternion.Euler(0, 0, -Mathf.Atan2((posEnd.x - posStart.x), (posEnd.y - posStart.y)) * Mathf.Rad2Deg);
    }

    /// <summary>
    /// Result lies in 0..360; the -90° example above reads 270.
    /// </summary>
    public float GetAngle(Vector3 start, Vector3 end)
    {
        return GetRotFromVectors(start, end).eulerAngles.z;
    }

    // Get the signed angle between two Vectors of any magnitude along a given axis
    public float ContAngle(Vector3 fwd, Vector3 targetDir)
    {
        // Get the unsigned angle
        float angle = Vector3.Angle(fwd, targetDir);

        // Test the sign around the up axis
        if (AngleDir(fwd, targetDir, Vector3.up) == -1)
        {
            // Flip the sign of the angle
            angle = 360f - angle;

            // A clockwise 30° reads 330; an angle of 0 would read 360 and is wrapped back to 0.
            if (angle > (359.9999f))
            {
                angle -= 360f;
            }

            return angle;
        }
        else
            return angle;
    }

    // Return the bearing of targetDir around a given axis
    public int AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up)
    {
        // Returns 0 when the vectors are parallel or their cross product is perpendicular to up.
        float dir = Vector3.Dot(Vector3.Cross(fwd, targetDir), up);

        if (dir > 0.0)
        {
            return 1;
        }
        else if (dir < 0.0)
        {
            return -1;
        }
        else
            return 0;
    }

    /// <summary>
    /// Only the z of the cross product picks the side, so inputs are treated as XY vectors; (1,0,0)
    /// to (0,-1,0) gives 270. A zero-length input yields NaN.
    /// </summary>
    public float GetAngleBetween3DVector(Vector3 vec1, Vector3 vec2)
    {
        //get dot product of the two vector
        float dotProduct = Vector3.Dot(vec1, vec2) / (vec1.magnitude * vec2.magnitude);

        //get cross product of the two vector
        Vector3 crossProduct = Vector3.Cross(vec1, vec2);

        //Use law of acos() to obtain the final angle
        float angle = Mathf.Acos(Mathf.Clamp(dotProduct, -1f, 1f)) * Mathf.Rad2Deg;

        if (crossProduct.z < 0)//If the third dimension of the cross
                               //product is negative, the demension of
                               //vec2 regelarding to vec1 is clockwise
        {
            angle = 360 - angle;
        }

        return angle;
    }
}
