using System;
using UnityEngine;

/// <summary>
/// Describes the label record fields; the displayed text reads the same data straight from JSON.
/// </summary>
[Serializable]
public class Cartel
{
	public string id;
	public string artist_id;
	public string title_part1_italic_fr;
	public string title_part2_normal_fr;
	public string title_part3_italic_fr;
	public string title_part1_italic_en;
	public string title_part2_normal_en;
	public string title_part3_italic_en;
	public int year;
	public string copyright_fr;
	public string copyright_en;
	/// <summary>
	/// Kept as strings, matching how the size line is concatenated.
	/// </summary>
	public string cartel_height_cm;
	public string cartel_width_cm;
	public string technique_fr;
	public string technique_en;
}
