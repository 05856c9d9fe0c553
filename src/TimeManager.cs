/*
 * Exposes Unity's frame time through a static deltaTime property.
 */
using UnityEngine;

public class TimeManager
{
    public static float deltaTime
    {
	    get { return Time.deltaTime; }
    }
}
