using System.Linq;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// The front end's scenes: Splash (SplashGUI and its four pages: 0 Main, 1 LevelSelection, 2 the shop, 3 OptionsS),
	/// Loader (CameraLoader on the Main Camera) and Shop (SceneShop). Rects are in the 1042x768 GUI space (y down); the buttons drawn at
	/// the same time never overlap.
	/// </summary>
	public static partial class Scenes
	{
		static Rect R(float x, float y, float w, float h) => new Rect(x, y, w, h);

		static partial void FrontEnd(string name)
		{
			if (name == "Splash") Splash();
			else if (name == "Loader") Add(MainCamera().gameObject, "CameraLoader");
			else if (name == "Shop") ShopPage(new GameObject("Shop"));
		}

		/// <summary>
		/// The pages are root objects; 1 to 3 start inactive (SplashGUI.Awake shows page 0), so LevelSelection wakes
		/// only once SplashGUI.Start has read LevelLoader.Instance, which fills the world bounds its Awake uses.
		/// </summary>
		static void Splash()
		{
			var pages = new[] { MainPage(), LevelPage(), ShopPage(new GameObject("ShopPage")), OptionsPage() };
			for (int i = 1; i < pages.Length; i++) pages[i].active = false;
			Add(new GameObject("SplashGUI"), "SplashGUI", ("pages", pages));
		}

		/// <summary>The main menu: one column of buttons, Play to Quit.</summary>
		static GameObject MainPage()
		{
			var go = new GameObject("Main");
			Add(go, "Main",
				("startGame", R(421, 300, 200, 50)), ("levelSelection", R(421, 360, 200, 50)), ("shop", R(421, 420, 200, 50)),
				("tutorial", R(421, 480, 200, 50)), ("options", R(421, 540, 200, 50)), ("quit", R(421, 600, 200, 50)),
				("clickToFadeRect", R(321, 680, 400, 50)), ("demoVerRect", R(20, 20, 400, 40)), ("demoSignRect", R(20, 70, 150, 40)),
				("lockedStuffRect", R(20, 120, 150, 40)), ("demoShopRect", R(421, 420, 200, 50)));
			return go;
		}

		/// <summary>
		/// Level select: the level buttons of a world form a grid 6 wide (the pad menus step by 6), one rect per level
		/// 0-47; only the shown world's are drawn, so the worlds share places. The arrows flank the grid.
		/// </summary>
		static GameObject LevelPage()
		{
			var go = new GameObject("LevelSelection");
			var level = new Rect[48];
			int[] first = { 0, 18, 33 };
			for (int i = 0; i < level.Length; i++)
			{
				int slot = i - first.Last(f => f <= i);
				level[i] = R(221 + slot % 6 * 100, 200 + slot / 6 * 110, 80, 80);
			}
			Add(go, "LevelSelection", ("level", level), ("nameLabel", R(321, 80, 400, 60)), ("lvNameBGRect", R(321, 80, 400, 60)),
				("previous", R(80, 300, 100, 80)), ("next", R(862, 300, 100, 80)), ("back", R(50, 650, 150, 60)));
			return go;
		}

		/// <summary>
		/// The shop (Splash page 2, and the Shop scene): SceneShop with one UpgradeSelect page per tab (Speed, Burst,
		/// WallGrip, Jump: the Upgrades order SceneShop's tabs and currentValue use), each with Items of level 0 to 3.
		/// UpgradeSelect shows the item one above the level bought, so level 0 is the tier owned from the start and
		/// never shown; SceneShop's ALLUPGRADES test (currentValue == items.Length - 1) then holds at the top tier.
		/// </summary>
		static GameObject ShopPage(GameObject go)
		{
			int[] prices = { 0, 100, 250, 500 };
			var pages = new GameObject[4];
			for (int p = 0; p < pages.Length; p++)
			{
				var type = (Upgrades)p;
				pages[p] = new GameObject(type.ToString());
				pages[p].transform.parent = go.transform;
				var items = new Items[prices.Length];
				for (int lv = 0; lv < prices.Length; lv++)
				{
					var item = new GameObject(type + " " + lv);
					item.transform.parent = pages[p].transform;
					items[lv] = (Items)Add(item, "Items", ("level", lv), ("id", type), ("price", prices[lv]), ("itemName", type + " " + lv),
						("itemInfo", type + " level " + lv), ("pic", R(221, 260, 250, 50)), ("priceRect", R(221, 320, 250, 40)),
						("info", R(521, 260, 300, 150)), ("buy", R(421, 480, 200, 60)));
				}
				Add(pages[p], "UpgradeSelect", ("type", type), ("items", items));
			}
			Add(go, "SceneShop", ("pages", pages),
				("speed", R(221, 180, 140, 50)), ("burst", R(371, 180, 140, 50)), ("wallGrip", R(521, 180, 140, 50)), ("jump", R(671, 180, 140, 50)),
				("shopTitle", R(321, 20, 400, 50)), ("nextLevel", R(321, 110, 400, 40)), ("backSplash", R(50, 650, 150, 60)),
				("continueRect", R(650, 650, 150, 60)), ("back", R(650, 650, 150, 60)), ("main", R(820, 650, 150, 60)), ("btnBGRect", R(640, 640, 340, 80)));
			return go;
		}

		/// <summary>Options: controller type, mute, volume and Clear Data in one column, their signs to the left.</summary>
		static GameObject OptionsPage()
		{
			var go = new GameObject("Options");
			Add(go, "OptionsS",
				("input", R(421, 200, 200, 50)), ("muteRect", R(421, 280, 200, 50)), ("mutePic", R(631, 280, 50, 50)),
				("volume", R(421, 360, 200, 30)), ("deleteRect", R(421, 430, 200, 50)), ("back", R(50, 650, 150, 60)),
				("ControlSign", R(171, 200, 200, 50)), ("volumeSign", R(171, 350, 200, 50)), ("gameDataSign", R(171, 430, 200, 50)),
				("titleBGRect", R(0, 75, 1042, 103)), ("titleRect", R(321, 85, 400, 80)));
			return go;
		}
	}
}
