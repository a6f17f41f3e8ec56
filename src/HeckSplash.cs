/*
 * A coroutine fades the splash image in, holds it for two seconds, then fades the splash and
 * background out together and sets isReady; callers start StartSplash and poll isReady.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class HeckSplash : MonoBehaviour {
   
   public Image splash;
   public Image heckBg;
   public bool isReady;
   public float incrementUnit=0.05f; 
 
   public IEnumerator StartSplash () {
       yield return new WaitForSecondsRealtime(0.25f);
       // Each fixed update adds incrementUnit to alpha, so from 0 with the default 0.05 the
       // fade-in takes about 20 steps.
       while(splash.color.a<1){
           splash.color = new Color(splash.color.r, splash.color.g, splash.color.b, splash.color.a + incrementUnit);
           yield return new WaitForFixedUpdate();
       }
       
       yield return new WaitForSecondsRealtime(2f);
       
       // Only the splash alpha ends this loop; the background loses the same amount each step,
       // whatever its own alpha is.
       while(splash.color.a>0){
           splash.color = new Color(splash.color.r, splash.color.g, splash.color.b, splash.color.a - incrementUnit);
           heckBg.color = new Color(heckBg.color.r, heckBg.color.g, heckBg.color.b, heckBg.color.a - incrementUnit);
           yield return new WaitForFixedUpdate();
       }
       isReady = true;
   }
}
