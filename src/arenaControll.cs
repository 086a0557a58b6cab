/*
 * Times an arena run and counts kills, showing both in one text. At 60 kills the clock stops and
 * the saved best time is updated. After a fade, the result screen appears, then controls and
 * weapons are disabled and the end menu opens.
 */
using UnityEngine;

[System.Serializable]
public class arenaControll : MonoBehaviour {
    public string timeText;
    
    public GUIText gText;
    
    public int countZombies;
    
    public string killedZombies;
    
    public float endTime;
    
    public float bestTime;
    
    public bool stopCount;
    
    public float myTime;
    
    public arenaControll() {
    }
    
    public virtual void Start() {
        gText.text = " ";
        bestTime = PlayerPrefs.GetFloat("DataBestTime", 0f);
        // The first tick comes after 6 seconds, then one every second; each tick adds one second
        // until counting stops.
        InvokeRepeating("fcMyTime", 6f, 1f);
    }
    
    public virtual void fcMyTime() {
        if ((!stopCount)) {
            myTime = (myTime + 1);
            gText.text = FormatTime(myTime);
        }
    }
    
    public virtual string FormatTime(float time) {
        int intTime = ((int)(time));
        int min = (intTime / 60);
        // For example, 125 seconds gives 02:05, followed by three spaces and the kill count text.
        int sec = (intTime % 60);
        timeText = System.String.Format("{0:00}:{1:00}", min, sec);
        return (((timeText + "   ") + killedZombies));
    }
    
    public virtual System.Collections.IEnumerator fcCountKilledZombie(int _number) {
        countZombies = (countZombies + _number);
        killedZombies = countZombies.ToString();
        gText.text = FormatTime(myTime);
        // The end sequence runs only when the total equals 60 exactly, so an increment that skips
        // past 60 never ends the run.
        if ((countZombies == 60)) {
            stopCount = true;
            endTime = myTime;
            if ((bestTime == 0)) {
                bestTime = endTime;
                PlayerPrefs.SetFloat("DataBestTime", endTime);
            }
            // A shorter time is saved, but bestTime keeps its old value, so the result screen
            // shows the previous best.
            if ((!(endTime >= bestTime))) {
                PlayerPrefs.SetFloat("DataBestTime", endTime);
            }
            StartCoroutine_Auto(ingameMenu.im.fcFadeToBlackEndGame());
            yield return new WaitForSeconds(0.1f);
            yield return new WaitForSeconds(1f);
            // A single space here keeps the kill count out of the formatted times below.
            killedZombies = " ";
            gText.text = (((((("Your time: " + FormatTime(endTime)) + "\n") + "The last best time: ") + FormatTime(bestTime))));
            transform.root.BroadcastMessage("fcDisableWalk", true);
            FPSWalkerTouch.fw.fcFreezPlayer();
            transform.root.BroadcastMessage("disableGUI", false);
            yield return new WaitForSeconds(1f);
            weaponManager.wm.fcDisableWeaponsObject();
            StartCoroutine_Auto(ingameMenu.im.fcDeathPlayerMenu());
        }
    }
    
    public virtual void Main() {
    }
}
