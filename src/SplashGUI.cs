/*
 * Menu page switcher: it shows the main page on Awake, and SwapPage activates only the requested
 * page.
 */
using UnityEngine;

public class SplashGUI : MonoBehaviour
{
    public const int MAIN = 0;
    public const int LVLSEL = 1;
    public const int SHOP=2;
	public const int OPTIONS=3;

    public static SplashGUI instance;

    public GameObject[] pages;
    public int currentPage;

    public void Awake()
    {
        SwapPage(MAIN);
    }
	
	public void Start(){
		
		instance = this;
		
		LevelLoader.Instance.ResetLevels();
		
	}

    public void SwapPage(int pageTo)
    {
        for (int a = 0; a < pages.Length; a++)
        {
            // An index outside the array deactivates every page.
            if (a == pageTo)
            {
                pages[a].SetActiveRecursively(true);
            }
            else
            {
                pages[a].SetActiveRecursively(false);
            }
        }
    }
}
