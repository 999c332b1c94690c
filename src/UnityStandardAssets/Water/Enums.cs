/*
 * Holds water quality and image effect option lists; Serializable lets Unity save the chosen
 * member on components.
 */
using System;
namespace UnityStandardAssets.Water
{
	public enum WaterQuality
	{
		/// <summary>
		/// Written high to low, yet Low is 0, so numeric comparison orders Low below Medium below
		/// High.
		/// </summary>
		High = 2,
		Medium = 1,
		Low = 0
	}
}
namespace UnityStandardAssets.ImageEffects
{
	[Serializable]
	public enum BloomScreenBlendMode
	{
		Screen,
		Add
	}

	[Serializable]
	public enum HDRBloomMode
	{
		Auto,
		On,
		Off
	}

	[Serializable]
	public enum AAMode
	{
		/// <summary>
		/// Unnumbered members count from zero, so FXAA2 is 0 and DLAA 6.
		/// </summary>
		FXAA2,
		FXAA3Console,
		FXAA1PresetA,
		FXAA1PresetB,
		NFAA,
		SSAA,
		DLAA
	}

	[Serializable]
	public enum LensflareStyle34
	{
		Ghosting,
		Anamorphic,
		Combined
	}

	[Serializable]
	public enum TweakMode34
	{
		Basic,
		Complex
	}
}
