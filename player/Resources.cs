using UnityEngine;

namespace Player
{
	/// <summary>
	/// Resource placeholders for the Resources.Load paths the scripts use: blank prefabs with only the
	/// children and components the code looks up.
	/// </summary>
	public static class Assets
	{
		public static void Register()
		{
			foreach (var bg in new[] { "BlackBG", "MainBG", "LabBackCombo", "DgnLastBack", "JailLastBack", "LabLevelSelect", "DgnLevelSelect", "PrisonLevelSelect" })
				EngineHost.AddResource("BackG's/" + bg, Backdrop(bg, bg.StartsWith("Black") ? Color.black : Color.white));
			EngineHost.AddResource("BackG's/BlackBGAlpha", Backdrop("BlackBGAlpha", new Color(0, 0, 0, 0)));
			var cross = EngineHost.NewAsset("crossHair");
			// the crosshair is kept across loads: RecoverTexture guards each ring's material and texture
			foreach (var ring in new[] { "outerRing", "midRing", "innerRing" })
			{
				var mat = new Material { name = ring, mainTexture = new Texture2D(128, 128) { name = ring } };
				var go = EngineHost.NewAsset(ring, cross.transform);
				go.AddComponent<MeshRenderer>().sharedMaterial = mat;
				Scenes.Add(go, "RecoverTexture", ("originalMaterial", mat), ("originalTexture", mat.mainTexture));
			}
			EngineHost.AddResource("GUI/crossHair", cross);
			var diamond = EngineHost.NewAsset("FakeDiamond");
			diamond.AddComponent<MeshRenderer>();
			Scenes.Add(diamond, "DiamondUpdate", ("speed", 10f));
			EngineHost.AddResource("Diamond/FakeDiamond", diamond);
			var guide = EngineHost.NewAsset("ElectricGuide");
			guide.AddComponent<ParticleEmitter>();
			EngineHost.AddResource("Particles/ElectricGuide", guide);
		}

		/// <summary>A blank backdrop: a renderer whose material has the given color.</summary>
		static GameObject Backdrop(string name, Color color)
		{
			var go = EngineHost.NewAsset(name);
			go.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = name, color = color };
			return go;
		}
	}
}
