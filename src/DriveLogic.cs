/*
 * Runs a test-drive course as a chain of DriveTriggers: an acceleration gate, five slalom gates, a
 * suspension gate, then an end zone where the car must stop. Clearing a stage destroys its
 * trigger, activates the next one, ticks a checkbox and plays sfx. The end stage quits to the
 * garage with completion recorded. Escape toggles the pause panel. Restart and quit both fade to
 * black for one second before loading a scene, and they share the quitting guard, so only the
 * first request runs.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class DriveLogic : MonoBehaviour
{
    public GameObject gui_pause;
    public DriveTrigger[] accTrigger;
    public DriveTrigger[] breakTrigger;
    public DriveTrigger[] slalomTrigger;
    public DriveTrigger[] suspTrigger;
    public DriveTrigger[] endTrigger;
    public UISprite[] checkBox;
    public AudioClip sfx;
    /// <summary>
    /// Index of the next slalom gate, 0 to 5; 5 means all gates are passed. slalomTrigger needs
    /// five entries.
    /// </summary>
    private int curSlalom;
    private bool quitting;
    private bool pause;
    
    public virtual void Start()
    {
        // Only the first trigger starts active, because DriveTrigger deactivates itself at Awake.
        accTrigger[0].active = true;
    }
    
    public virtual void SwitchPause()
    {
        if (!pause)
            {
                pause = true;
                NGUITools.SetActive(gui_pause, true);
            }
        else
            {
                NGUITools.SetActive(gui_pause, false);
                pause = false;
            }
    }
    
    /// <summary>
    /// Reloads the current scene.
    /// </summary>
    public virtual IEnumerator RestartTestDrive(GameObject go)
    {
        if (quitting)
        	yield break;
        quitting = true;
        ScreenFader.Get().FadeToBlack(1f);
        yield return new WaitForSeconds(1f);
        Loading.LoadScene(Application.loadedLevelName);
    }
    
    public virtual void QuitToMenu(GameObject go)
    {
        StartCoroutine(Quit(false));
    }
    
    /// <summary>
    /// complete is written to GlobalData before the garage scene loads.
    /// </summary>
    public virtual IEnumerator Quit(bool complete)
    {
        if (quitting)
        	yield break;
        quitting = true;
        GlobalData.completed_TestDrive = complete;
        ScreenFader.Get().FadeToBlack(1f);
        yield return new WaitForSeconds(1f);
        Loading.LoadScene("garaz");
    }
    
    public virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            SwitchPause();
        // A destroyed Unity object compares equal to null, so each stage's block runs once.
        if (accTrigger[0] != null && accTrigger[0].enter)
            {
                UnityEngine.Object.Destroy(accTrigger[0].gameObject);
                checkBox[0].spriteName = "ok";
                HelpClass.PlayAudioClip2D(sfx, 1f, 1f);
                slalomTrigger[0].active = true;
            }
        
        if (curSlalom < 5 && slalomTrigger[curSlalom] != null && slalomTrigger[curSlalom].enter)
        {
            HelpClass.PlayAudioClip2D(sfx, 1f, 1f);
            // Passing gate 4 makes curSlalom 5, which activates the suspension gate and ticks box
            // 1 instead of arming another gate.
            curSlalom ++;
            if (curSlalom == 5)
                {
                    suspTrigger[0].active = true;
                    checkBox[1].spriteName = "ok";
                }
            else
                slalomTrigger[curSlalom].active = true;
            // After the increment, curSlalom - 1 is the gate just passed.
            if (curSlalom != 0)
                UnityEngine.Object.Destroy(slalomTrigger[curSlalom - 1].gameObject);
        }
        if (suspTrigger[0] != null && suspTrigger[0].enter)
            {
                UnityEngine.Object.Destroy(suspTrigger[0].gameObject);
                checkBox[2].spriteName = "ok";
                HelpClass.PlayAudioClip2D(sfx, 1f, 1f);
                endTrigger[0].active = true;
            }
        // Uses brake rather than enter, so the car must come almost to rest inside the end zone.
        if (endTrigger[0] != null && endTrigger[0].brake)
            {
                checkBox[3].spriteName = "ok";
                UnityEngine.Object.Destroy(endTrigger[0].gameObject);
                HelpClass.PlayAudioClip2D(sfx, 1f, 1f);
                StartCoroutine(Quit(true));
            }
    }
    
    public virtual void Main()
    {
    }
}
