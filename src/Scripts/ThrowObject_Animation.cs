/*
 * Base for props that use an Animation component, which DynamicInfo caches; the On, Off and button
 * hooks are empty.
 */
using UnityEngine;

public class ThrowObject_Animation : ThrowObject_Renew
{
    protected Animation ani;

    protected override void DynamicInfo()
    {
        ani = GetComponent<Animation>();
    }

    public virtual void ObjectOn()
    {
        
    }

    public virtual void ObjectOff()
    {

    }

    public virtual void OneButton()
    {

    }
}
