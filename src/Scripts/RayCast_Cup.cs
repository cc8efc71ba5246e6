using UnityEngine;

public class RayCast_Cup : MonoBehaviour
{
    RaycastHit hit;
    RaycastHit hit2;

    private Vector3 vecRay = new Vector3(1f, 0, 0);
    private int raycastType = -1; //-1 : none , 0 : mailbox, 1 : pitcher, 2 : cinamon, 3 : icespoon, 4 : cup

    [SerializeField]
    GameObject objParticle;

    [SerializeField]
    GameObject objHand;

    private Milk_Renew milk;
    private EspresoCup_Renew cup;
    private Pitcher pitcher;
    private CinamonPowder powder;
    private IceSpoon icespoon;

    /// <summary>
    /// Picks the role from this object's own name, and the first matching substring wins. The
    /// watched component is read from the parent, so this object must sit directly under the tool
    /// it checks.
    /// </summary>
    void Start()
    {
        if (name.Contains("MailBox_Raycast"))
        {
            milk = gameObject.transform.parent.GetComponent<Milk_Renew>();
            raycastType = 0;
        }
        else if (name.Contains("Pitcher_Raycast"))
        {
            pitcher = gameObject.transform.parent.GetComponent<Pitcher>();
            raycastType = 1;
        }
        else if (name.Contains("Cinamon_Raycast"))
        {
            powder = gameObject.transform.parent.GetComponent<CinamonPowder>();
            raycastType = 2;
        }
        else if (name.Contains("IceSpoon_Raycast"))
        {
            icespoon = gameObject.transform.parent.GetComponent<IceSpoon>();
            raycastType = 3;
        }
        else
        {
            // Any name not matched above is treated as a cup.
            cup = gameObject.transform.parent.GetComponent<EspresoCup_Renew>();
            raycastType = 4;
        }

    }

    /// <summary>
    /// Each physics step, while the parent is held (isAttach), casts along the local forward axis
    /// and records whether the parent is over the floor. Start sets only one component field, so at
    /// most one branch runs. A parent without the expected component leaves this idle.
    /// </summary>
    private void FixedUpdate()
    {
        Vector3 fwd = transform.TransformDirection(Vector3.forward) * 4;
        // The drawn line shows only the first 4 units; the cast itself has no range limit.
        Debug.DrawRay(transform.position, fwd, Color.green);

        if (milk != null && milk.isAttach && raycastType == 0)
        {
            // Only layer 9 can be hit. A layer-9 hit whose name lacks FloorBase leaves isFloor as
            // it was; only a complete miss clears it.
            int layerMask = 1 << 9; //( 충돌 무시), (물체 충돌) 즉, floor에만 충돌체크
            if (Physics.Raycast(transform.position, transform.forward, out hit,Mathf.Infinity,layerMask))
            {
                if(hit.transform.name.Contains("FloorBase"))
                    milk.isFloor = true;
            }
            else
            {
                milk.isFloor = false;
            }
        }
        else if(pitcher != null && pitcher.isAttach && raycastType == 1)
        {
            int layerMask = 1 << 9; //( 충돌 무시), (물체 충돌) 즉, floor에만 충돌체크
            if (Physics.Raycast(transform.position, transform.forward, out hit, Mathf.Infinity, layerMask))
            {
                if (hit.transform.name.Contains("FloorBase"))
                {
                    pitcher.isFloor = true;
                }              
            }
            else
            {
                pitcher.isFloor = false;
            }
        }
        else if (powder != null && powder.isAttach && raycastType == 2)
        {
            int layerMask = 1 << 9; //( 충돌 무시), (물체 충돌) 즉, floor에만 충돌체크
            if (Physics.Raycast(transform.position, transform.forward, out hit, Mathf.Infinity, layerMask))
            {
                if (hit.transform.name.Contains("FloorBase"))
                {
                    powder.isFloor = true;
                }
            }
            else
            {
                powder.isFloor = false;
            }
        }

        else if (cup != null && cup.GetCoffee() && cup.isAttach && raycastType == 4)
        {
            int layerMask = 1 << 9; //( 충돌 무시), (물체 충돌) 즉, floor에만 충돌체크
            // While inMachine is set, the else branch runs even on a hit, so isFloor is cleared.
            if (Physics.Raycast(transform.position, transform.forward, out hit, Mathf.Infinity, layerMask) && !cup.inMachine)
            {
                if (hit.transform.name.Contains("FloorBase"))
                {
                    cup.isFloor = true;
                }
            }
            else
            {
                cup.isFloor = false;
            }
        }
        else if (icespoon != null && icespoon.isAttach && raycastType == 3)
        {
            int layerMask = 1 << 9; //( 충돌 무시), (물체 충돌) 즉, floor에만 충돌체크
            if (Physics.Raycast(transform.position, transform.forward, out hit, Mathf.Infinity, layerMask))
            {
                if (hit.transform.name.Contains("FloorBase"))
                {
                    icespoon.isFloor = true;
                }
            }
            else
            {
                icespoon.isFloor = false;
            }
        }
    }
}
