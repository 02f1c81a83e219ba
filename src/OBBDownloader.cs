using UnityEngine;
using System.Collections;

using UnityEngine.UI;
using UnityEngine.EventSystems;

public class OBBDownloader : MonoBehaviour {


    public Text InfoTitle;
    public Text InfoText;
    public GameObject InfoPanel;
    public GameObject DownloadButton;
    public GameObject SplashImage;

    public string StorageUnavailableTitle;
    public string StorageUnavailableText;
    public string FileUnavailableTitle;
    public string FileUnavailableText;

    private string expPath;
    private string obbPath;


    // Use this for initialization
    void Start () {
        if (GooglePlayDownloader.RunningOnAndroid()) {
            expPath = GooglePlayDownloader.GetExpansionFilePath();

            // An empty expansion path means storage cannot be used, so no download button is
            // offered.
            if (string.IsNullOrEmpty(expPath)) {
                InfoPanel.SetActive(true);
                SplashImage.SetActive(false);

                InfoTitle.text = StorageUnavailableTitle;
                InfoText.text = StorageUnavailableText;
            } else {
                obbPath = GooglePlayDownloader.GetMainOBBPath(expPath);

                if (obbPath == null) {
                    InfoText.text = FileUnavailableText;
                    InfoTitle.text = FileUnavailableTitle;
                    InfoPanel.SetActive(true);
                    SplashImage.SetActive(false);
                    DownloadButton.SetActive(true);

                    // Clearing the selection first makes the next call select the button even if
                    // it was already selected, giving it input focus.
                    EventSystem.current.SetSelectedGameObject(null);
                    EventSystem.current.SetSelectedGameObject(DownloadButton);
                } else {
                    StartCoroutine(LoadMainMenuScene());
                }
            }
        } else {
            StartCoroutine(LoadMainMenuScene());
        }

    }

    public void OnDownloadPressed() {
        InfoPanel.SetActive(false);
        StartCoroutine(FetchOBBFromGooglePlay());
    }

    IEnumerator FetchOBBFromGooglePlay() {
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
        // Yields after starting the activity indicator, so the fetch begins on a later frame.
        yield return new WaitForEndOfFrame();

        Debug.Log("Download OBB file");

        GooglePlayDownloader.FetchOBB();

        StartCoroutine(DownloadOBB());
    }

    IEnumerator DownloadOBB() {
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
        yield return new WaitForEndOfFrame();

        // Polls once a second for as long as GetMainOBBPath returns null.
        while (obbPath == null) {
            yield return new WaitForSeconds(1);
            obbPath = GooglePlayDownloader.GetMainOBBPath(expPath);
        }

        string uri = "file://" + obbPath;
        Debug.Log("Load data from OBB file");
        WWW www = WWW.LoadFromCacheOrDownload(uri, 0);


        yield return www;
        if (www.error != null) {
			Handheld.StopActivityIndicator();
            Debug.Log(www.error);
            InfoText.text = www.error;
            InfoPanel.SetActive(true);
            // Showing the button again lets the user retry the whole fetch.
            DownloadButton.SetActive(true);
        }else {
            StartCoroutine(LoadMainMenuScene());
        }


    }

    IEnumerator LoadMainMenuScene() {
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        Application.LoadLevel("Game");
        yield return new WaitForEndOfFrame();
    }

}
