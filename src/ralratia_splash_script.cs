/*
 * Shows a splash screen for 1.5 seconds, then loads scene index 1 asynchronously.
 */
using UnityEngine;
using System.Collections;

public class ralratia_splash_script : MonoBehaviour 
{
    IEnumerator Start() 
    {
        yield return new WaitForSeconds(1.5f);  // 1.5초 동안 로딩화면을 보여줌
        AsyncOperation async = Application.LoadLevelAsync(1);
        yield return async;
    }
}
