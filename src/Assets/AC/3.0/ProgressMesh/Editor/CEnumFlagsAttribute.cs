/*
 * Property attribute derived from PropertyAttribute that carries no fields or settings of its own.
 */
using UnityEngine;

public class CEnumFlagsAttribute : PropertyAttribute {
    public CEnumFlagsAttribute() { 
		
	}
}
