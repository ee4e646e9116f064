/*
 * Plain data holder with an id, a filename and size fields.
 */
using UnityEngine;

public class Joker {
	
	public string id;
	
	public string filename;
	public float height_cm;
	public float width_cm;
	public int width_mm;
}
