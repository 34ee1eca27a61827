/*
 * Forwards the quit and back-to-game button actions to GameCtrl.Instance.
 */
using UnityEngine;

public class UI_QuitGame : MonoBehaviour {

	
   public void QuitGame()
    {
       GameCtrl.Instance.QuitGame();
    }
   public void BackToGame()
   {
       GameCtrl.Instance.BackToGame();
   }
}
