/*
 * Activates only the child Items whose level equals the requested level and deactivates the rest;
 * on enable that level is SceneShop.currentValue for type plus one.
 */
using UnityEngine;

public class UpgradeSelect : MonoBehaviour {
    
    public Items[] items;
    
    public Rect[] itemButtons;
    
    public Upgrades type;
    
    public static bool isMaxed = false;

    public void OnEnable () {
        SwapItem(SceneShop.currentValue[(int)type] + 1);
	}
    
    public void SwapItem(int levelTo) {
        for (int i = 0; i < items.Length; i++) {
            items[i].gameObject.active = (items[i].level == levelTo);
        }
    }
    
    public void LevelUp(int currentLevel) {
        SwapItem(currentLevel);
    }
}
