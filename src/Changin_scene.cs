/*
 * Menu actions: load a scene by name, resume at the level matching the saved "levelcount", and
 * show or hide a panel on alternate calls.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class Changin_scene : MonoBehaviour
{
    public Movement mvm;
    public GameObject panelik;
    int toggles=0;
    public void LoadScene(string name)
    {
        Application.LoadLevel(name);
    }
    public void ContinueScene()
    {
        // A saved 0 also resets saved lives to 1 before loading level1. Values 1 to 5 load level2
        // to level6, and any other value loads nothing.
        mvm.levelcount=PlayerPrefs.GetInt("levelcount");
        if(mvm.levelcount==0)
        {   PlayerPrefs.SetInt("lives",1);
            Application.LoadLevel("level1");

        }
        if(mvm.levelcount==1)
            Application.LoadLevel("level2");
        if(mvm.levelcount==2)
            Application.LoadLevel("level3");
        if(mvm.levelcount==3)
            Application.LoadLevel("level4");
        if(mvm.levelcount==4)
            Application.LoadLevel("level5");
        if(mvm.levelcount==5)
            Application.LoadLevel("level6");
    }
    public void panelikchanger()
    { if(toggles%2==0)
        {panelik.SetActive(true);} 
      else
       panelik.SetActive(false); 
        // Even counts show the panel and odd counts hide it.
        toggles++;
    }
}
