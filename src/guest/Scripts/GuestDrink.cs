/*
 * Holds attachment points; Guest.Eat_Object parents a delivered drink at tranCoffee[FoodNum].
 */
using UnityEngine;

public class GuestDrink : MonoBehaviour
{

    public Transform[] tranCoffee;
}
