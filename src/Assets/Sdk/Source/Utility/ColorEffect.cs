/*
 * Ping-pongs a UI graphic's color between StartColor and EndColor by moving a 0–1 blend factor up,
 * then down, each frame.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Assets.Sdk.Source.Utility
{
    public class ColorEffect:MonoBehaviour
    {

        #region Instance Variables
        public Color StartColor;
        public Color EndColor;
        public float Frequency;
        public MaskableGraphic Graphic;
        float time = 0.0f;
        Color newColor;
        /// <summary>
        /// True while time climbs toward EndColor.
        /// </summary>
        bool isStart = true;
        #endregion
        public void Update()
        {
            if (isStart)
            {
                // At Frequency 0.5, one sweep takes two seconds.
                time += Time.deltaTime * Frequency;
                if(time>=1.0f)
                {
                    isStart = false;
                }
            }
            else if(!isStart)
            {
                time -= Time.deltaTime * Frequency;
                if (time <= 0.0f)
                {
                    isStart = true;
                }
            }
            // Trims overshoot, so 1.03 becomes exactly EndColor before reversing.
            time = Mathf.Clamp01(time);
           newColor=  Color.Lerp(StartColor, EndColor, time);
            // Graphic must be assigned.
            Graphic.color = newColor;

        }

    }

}
