/*
 * Plain holder of a time string and eleven integer switches, all starting at 0.
 */
using UnityEngine;

public class IAPSetting{

    public string time;

    public int[] switchs = new int[11];
	
}
