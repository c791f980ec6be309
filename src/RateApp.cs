/*
 * Drives a rating prompt. A star tap fills that many stars, then after half a second a rating
 * below four opens a feedback mail panel, while four or more opens the store page and returns to
 * the main menu. Sending feedback builds a mailto link from the typed text and also returns to the
 * main menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class RateApp : MonoBehaviour
{
    public List<Button> ratebuttons;

    public Sprite goldenstarSprite;
    public GameObject sendMailPanel;
    public Text inputfieldMail;
    
    public GameObject ratePanel;
    void Start()
    {
    }

    public void RateStarOnclick(int no)
    {

         
        // Runs as a coroutine so the filled stars stay visible during the delay before the panel
        // or scene changes.
        StartCoroutine(RateStarClick(no));
      
    }

    IEnumerator RateStarClick(int no)
    {
        // no is the star count, e.g. 3 fills buttons 0 to 2 and then opens the mail panel. It must
        // not exceed the list size.
        for (int i = 0; i < no; i++)
        {
            ratebuttons[i].image.sprite = goldenstarSprite;
        }
        yield return new WaitForSeconds(0.5f);
        if (no < 4)
        {
            OpenMailPanel();
        }
        else
        {
            RedirectAppPge();
            SceneManager.LoadScene(Utility.MAIN_MENU);
        }
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void OpenMailPanel()
    {
        sendMailPanel.SetActive(true);
        Debug.Log("mail");
    }

    public void sendEmail(string toEmail, string emailSubject, string emailBody)
    {

        // The subject and body are escaped so spaces and symbols survive inside the mailto query.
        emailSubject = Uri.EscapeUriString(emailSubject);

        emailBody = Uri.EscapeDataString(emailBody);

        Application.OpenURL("mailto:" + toEmail + "?subject=" + emailSubject + "&body=" + emailBody);

    }

    public void SendButtonOnclick()
    {
        ratePanel.SetActive(false);
        string emailBody = inputfieldMail.text;
        string toEmail = "feedback@barbergame.example";
        string emailSubject = "FeedBack_Of_BarberShop";
        sendEmail(toEmail, emailSubject, emailBody);
        inputfieldMail.text = string.Empty;
        sendMailPanel.SetActive(false);
        SceneManager.LoadScene(Utility.MAIN_MENU);

    }


    public void RedirectAppPge()
    {
        ratePanel.SetActive(false);
        SoundController.instance.ButtonClickAudio();
        Application.OpenURL("market://details?id=" + "co.elsalio.barber.shop.simulator3d");
    }
}
