// The build's scenes in order, as Unity's build settings list them: 0 FirstScene, 1 PlayerSelection, 2..7 Level1..Level6.
using UnityEngine;

namespace Example
{
	public static class Scenes
	{
		public const int Levels = 6;

		public static void Register()
		{
			Host.Layers["Notification"] = 8;
			Host.Layers["FirstScene"] = 9;
			Host.RegisterScene("FirstScene", FirstScene.Build);
			Host.RegisterScene("PlayerSelection", PlayerSelectionScene.Build);
			for (int i = 1; i <= Levels; i++)
			{
				int n = i;
				Host.RegisterScene("Level" + n, () => Level.Build(n));
			}
		}
	}
}
