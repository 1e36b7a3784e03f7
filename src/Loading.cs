/*
 * The loading screen. Each frame it grows the bar's fill by 0.04 and, on the first frame only,
 * starts loading the prototype scene in the background.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour {
    public Image loadingBar;
    float tempFillamount;
    bool isLoading;

    void Update () {
		tempFillamount = tempFillamount + 0.04f;
        loadingBar.fillAmount = tempFillamount;
        // isLoading makes sure LoadSceneAsync is started once and not on every frame.
        if(!isLoading){
            isLoading = true;
            StartCoroutine(WaitForLoading());
        }
	}

    IEnumerator WaitForLoading(){
        AsyncOperation operation = SceneManager.LoadSceneAsync("prototype");
        
        while(!operation.isDone){
            yield return null;
        }
    }

}
