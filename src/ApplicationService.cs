/*
 * Watches the app losing and regaining focus or being paused and resumed, and fires a pause-status
 * signal for each change. Both Unity callbacks feed SetIsPaused, which records when activity
 * stopped. On resume it either reloads the active scene, when the app was away longer than
 * MaxInactiveTime seconds, or restarts the session clock. Pause signals carry NextPauseIsExit and
 * the seconds since StartSession. Update also turns the Escape key, the Android back button, into
 * a back-button signal.
 */
using System;
using UnityEngine;
using Zenject;
using UnityEngine.SceneManagement;

namespace Briletec
{
  public class ApplicationService : MonoBehaviour
  {
    [Inject]
    private ApplicationPauseStatusChangedSignal applicationPauseStatusChangedSignal;

    [Inject]
    private PhoneBackButtonPressedSignal phoneBackButtonPressedSignal;

    private bool isPaused;

    private DateTime focusStartTime;

    /// <summary>
    /// Seconds the app may stay inactive before a resume reloads the scene instead of continuing.
    /// </summary>
    private const int MaxInactiveTime = 300;

    private DateTime lastActiveTime;

    public bool NextPauseIsExit;

    public void SetFrameRate(int targetFrameRate)
    {
      Application.targetFrameRate = targetFrameRate;
    }

    public void StartSession()
    {
      focusStartTime = DateTime.Now;
      lastActiveTime = DateTime.Now;
      NextPauseIsExit = true;
    }

    void OnApplicationFocus(bool hasFocus)
    {
      // Focus and pause callbacks can both report the same transition; comparing with isPaused
      // makes sure only the first one fires a signal.
      if (isPaused != !hasFocus)
      {
        SetIsPaused(!hasFocus);
      }
    }

    void OnApplicationPause(bool pauseStatus)
    {
      if (isPaused != pauseStatus)
      {
        SetIsPaused(pauseStatus);
      }
    }

    private void SetIsPaused(bool isPaused)
    {
      this.isPaused = isPaused;
      if (isPaused)
      {
        lastActiveTime = DateTime.Now;
        // The reported session length is the time since the last StartSession, taken at the moment
        // of pausing.
        applicationPauseStatusChangedSignal.Fire(new ApplicationPauseStatusChangedSignal.Parameter(true, NextPauseIsExit, GetCurrentSessionTime()));
      }
      else
      {
        var timeAway = DateTime.Now.Subtract(lastActiveTime);
        // Only strictly more than 300 seconds reloads: 301 seconds away reloads the scene, while
        // exactly 300 seconds resumes normally.
        if (timeAway.TotalSeconds > MaxInactiveTime)
        {
          ReloadApplication();
        }
        else
        {
          // Resuming restarts the session clock, so the next pause reports only the time since
          // this resume, and the resume signal carries a duration of 0.
          StartSession();
          applicationPauseStatusChangedSignal.Fire(new ApplicationPauseStatusChangedSignal.Parameter(false, NextPauseIsExit, 0));
        }
      }
    }

    void Update()
    {
      if (Input.GetKeyDown(KeyCode.Escape))
      {
        phoneBackButtonPressedSignal.Fire();
      }
    }

    public int GetCurrentSessionTime()
    {
      var sessionDuration = DateTime.Now.Subtract(focusStartTime);
      return (int)sessionDuration.TotalSeconds;
    }

    public void ReloadApplication()
    {
      SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void QuitApplication()
    {
      Application.Quit();
    }

    public void ChangeLanguageAndRestart(string language)
    {
      // The chosen language is stored in PlayerPrefs first, so it is already saved when the
      // reloaded scene starts up.
      PlayerPrefs.SetString("SavedLanguage", language);
      ReloadApplication();
    }
  }
}
