/*
 * Stores a Renderer's lightmap index and scale-offset through SaveSettings and reapplies them with
 * LoadSettings; Start reapplies them in edit mode too, and in play mode then removes this
 * component.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Renderer)), ExecuteInEditMode]
public class MeshLightmapSetting : MonoBehaviour
{
	public int lightmapIndex;

	public Vector4 lightmapScaleOffset;

	public void SaveSettings()
	{
		Renderer component = base.GetComponent<Renderer>();
		this.lightmapIndex = component.lightmapIndex;
		this.lightmapScaleOffset = component.lightmapScaleOffset;
	}

	public void LoadSettings()
	{
		Renderer component = base.GetComponent<Renderer>();
		component.lightmapIndex = this.lightmapIndex;
		component.lightmapScaleOffset = this.lightmapScaleOffset;
	}

	private void Start()
	{
		this.LoadSettings();
		if (Application.isPlaying)
		{
			UnityEngine.Object.Destroy(this);
		}
	}
}
