/*
 * Keeps one persistent server-session object: on first Awake and on every resume it signs up when
 * no user id is saved, or else runs a status check. Successful replies hide the maintenance
 * canvas; sign-up errors show it with a message and buttons chosen from the error. The static
 * flags hasChecked, Connecting and isInSignUp are shared across instances and scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using MiniJSON;
using System;


public class dominoServerManager : SingletonMonoBehaviour<dominoServerManager>
{
    public static string idInfo;
    public static string versionInfo;

    public Text resultMassage; //errorのメッセージ
    public Canvas maintenanceCanvas; //meintenanceのメッセージ
    public Button Yes; //button
    public Button No;  //button
    public Button Modoru;  //button

    public static bool Connecting = false;

    private static bool hasChecked;
    public static bool isInSignUp = false;

    void Awake()
    {


        // A later instance destroys itself, so only the first one survives through
        // DontDestroyOnLoad.
        if (this != SingletonMonoBehaviour<dominoServerManager>.Instance)
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);



        if (!hasChecked)
        {
            Connecting = true;
            Init();
        }
    }

    void OnApplicationPause(bool pause)
    {
        // Pausing clears hasChecked; resuming calls Init regardless of it, so every return from
        // the background contacts the server again.
        if (pause)
        {
            hasChecked = false;
            Connecting = true;

            return;
        }
        Init();
    }

    private void Init()
    {
        if (string.IsNullOrEmpty(Garvevik.SaveDataManager.user_id))
        {
            // Without a saved user id Init sends the sign-up and marks it pending. OnSignUp and
            // OnError clear the mark.
            if (!isInSignUp) {
                isInSignUp = true;
                //アプリ起動時にログインを行うので、ログイン中にSignUpは走らせない
                Garvevik.ServerManager.SignUp(OnSignUp, OnError);
            }
        }
        else
        {
            Garvevik.ServerManager.StatusCheck(OnStatusCheck, OnError_StatusCheck);
        }

        // These flags change as soon as the request call returns, without waiting for OnSignUp or
        // OnStatusCheck.
        hasChecked = true;
        Connecting = false;
    }

    public void OnSignUp(IDictionary jsonList)  //サインアップ
    {
        isInSignUp = false;

        Garvevik.Debug.Log ("OnSignUp ...");

        // Result codes "0" and "1" both count as success here, while OnStatusCheck accepts only
        // "0"; a null reply counts as failure.
        var SucessServerConnect = (jsonList != null && (jsonList["result_code"].ToString().Equals("0") || jsonList ["result_code"].ToString ().Equals ("1")));
        if (SucessServerConnect)
        {
            Garvevik.SaveDataManager.user_id = jsonList["user_id"].ToString();

            maintenanceCanvas.gameObject.SetActive(false);     //通信が成功したら、canvasを非表示
        }
        else
        {
            Garvevik.Debug.LogError("error");
        }
    }

    public void OnStatusCheck(IDictionary jsonList)  //ログインチェック
    {
        Garvevik.Debug.Log("OnStatusCheck ...");
        var SucessServerConnect = (jsonList != null && jsonList["result_code"].ToString().Equals("0"));
        if (SucessServerConnect)
        {
            Garvevik.Debug.Log("uid=" + Garvevik.SaveDataManager.user_id); //通信文確認

            maintenanceCanvas.gameObject.SetActive(false);      //通信バリメッセージ消すテスト用
        }
        else
        {
            // A rejected status check only logs; the canvas is left as it was.
            Garvevik.Debug.LogError("error");
        }
    }

    public void PushReviewButton()
    {
        Application.OpenURL("market://details?id=com.example.puzzleapp");
    }

    public void CopyRightDisplay()
    {
        Application.OpenURL(Garvevik.ServerManager.GetCopyRightURL());
    }

    public void KiyakuDisplay()
    {
        Application.OpenURL(Garvevik.ServerManager.GetKiyakuURL());
    }

    public void OnComplete(IDictionary json)
    {
        Garvevik.Native.ShowDialog("Sucess JSON", Json.Serialize(json), null, string.Empty);
    }

    public void OnError_StatusCheck(Garvevik.GarvevikWWWERROR err)
    {
        // Status-check errors are only logged, unlike OnError, which shows the maintenance canvas.
        Garvevik.Debug.Log(err.message);
    }
    public void OnError(Garvevik.GarvevikWWWERROR err)
    {
        // Clearing the flag lets the next Init retry the sign-up.
        isInSignUp = false;

        maintenanceCanvas.gameObject.SetActive(true);

        // Any message containing "java" is replaced by a fixed text.
        if (err.message.IndexOf("java") >= 0) {
            resultMassage.text = "无法连接网络。            ";
        }
        else
        {
            resultMassage.text = err.message;
        }

        if (err.show_alert)
        {
            // With an alert, codes 800 to 802 get Yes and No, where Yes opens the URL carried by
            // the error; other alert codes show no button.
            if (err.result_code == "800" || err.result_code == "801" || err.result_code == "802")
            {
                Yes.gameObject.SetActive(true); //ボタン表示
                No.gameObject.SetActive(true);  //ボタン表示
                Modoru.gameObject.SetActive(false);  //ボタン表示

                // Listeners are cleared first so repeated errors don't stack handlers, and Yes
                // opens only the latest error's URL.
                Yes.onClick.RemoveAllListeners();
                Yes.onClick.AddListener(() => YesOnClick(err.url)); //ボタン処理

                No.onClick.RemoveAllListeners();
                No.onClick.AddListener(NoOnClick); //ボタン処理
            }
            else
            {
                Yes.gameObject.SetActive(false);
                No.gameObject.SetActive(false);
                Modoru.gameObject.SetActive(false);
            }
        }
        else
        {
            // Without an alert only Modoru is shown, and it closes the canvas.
            Modoru.gameObject.SetActive(true);
            Yes.gameObject.SetActive(false);
            No.gameObject.SetActive(false);
            Modoru.onClick.RemoveAllListeners();
            Modoru.onClick.AddListener(ModoruOnClick); 
        }
    }

    private void YesOnClick(string url) //ボタン処理
    {
        Application.OpenURL(url);
    }
    private void NoOnClick() //ボタン処理
    {
        Yes.gameObject.SetActive(false);
        No.gameObject.SetActive(false);
        maintenanceCanvas.gameObject.SetActive(false);
    }

    private void ModoruOnClick() //ボタン処理
    {
        Yes.gameObject.SetActive(false);
        No.gameObject.SetActive(false);
        maintenanceCanvas.gameObject.SetActive(false);
    }
}
