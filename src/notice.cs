/*
 * Shows a notice image downloaded from one of the comma-separated URLs in
 * netManager.m_strNotifyURL, or closes at once when no URL is set. A toggle stores the notice
 * setting through SaveLoad.Set_Notice. Closing saves the data, removes the cancel registration and
 * destroys the object.
 */
using UnityEngine;
using System.Collections;

public class notice : MonoBehaviour {

	public GameObject main;

	public UITexture notice_image;

	// Use this for initialization
	void Start () 
	{
        if (netManager.Instance.m_strNotifyURL == null)
        {
            btn_close();
        }
        else
        {
            string[] urls = netManager.Instance.m_strNotifyURL.Split(new char[]{','});
            // Picks one URL at random. With int arguments Random.Range excludes the upper bound,
            // so any index from 0 to Length-1 can be chosen.
            WWW www = new WWW(urls[Random.Range(0, urls.Length)]);

            StartCoroutine(WaitForRequest(www));
        }
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	IEnumerator WaitForRequest(WWW www)
    {
		yield return www;
		// check for errors
		if (www.error != null)
        {
			Debug.Log(www.error);
		}

        UITexture texture = notice_image.GetComponent<UITexture>();
		Material mat = new Material(Shader.Find("Unlit/Transparent Colored"));
		texture.material = mat;
		texture.material.mainTexture = www.texture;

		main.SetActive(true);
        
		// The popup scales in from 70% size with a spring ease.
		iTween.ScaleFrom(main, iTween.Hash("x",0.7,"y",0.7,"time",0.5f,"easetype",iTween.EaseType.spring));		

		// Registers close with the cancel list only once the image has loaded.
		androidMng.Instance.Insert_ProcCancel(this.gameObject, "close");
	}
	
	void btn_close()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
		close();
	}

	void close()
	{
		SaveLoad.instance.Save_Data();

		androidMng.Instance.Delete_ProcCancel();
		Destroy(this.gameObject);
	}

	void OnActivate(bool check)
	{
		if(check) {
			SaveLoad.instance.Set_Notice(1);
		}
		else {
			SaveLoad.instance.Set_Notice(0);
		}
	}
}
