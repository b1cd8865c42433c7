/*
 * Plays a frame animation on this object's Image. Update counts calls and advances the frame
 * property, and the frame setter wraps the index and swaps the sprite.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;  //以帧为动画对象，取当前对象序列帧组件

namespace DORVONIX
{
    public class UIAnamtion : MonoBehaviour
    {
        public int frameRate = 20;  //图片刷新频率
        public List<Sprite> sprites;  //动画图片
        public bool isloop;  //播放一次后，是否回复到原状态
        new private Image image;  //当前对象图片组件
        private int currentTime = 0;
        public int frame
        {
            get { return sprites.IndexOf(image.sprite); }
            set
            {
                value %= sprites.Count;
                image.sprite = sprites[value];
                // Reaching the last sprite hides the object unless isloop is set. If the current
                // sprite is not in the list, the getter returns -1, so frame++ restarts at index
                // 0.
                if (value == sprites.Count - 1)
                {
                    gameObject.SetActive(isloop);
                }
            }
        }
        private void Start()
        {
            image = GetComponent<Image>();
        }

        private void Update()
        {
            // The counter resets to 0 and then increments, so with frameRate 20 each sprite after
            // the first stays for 21 Update calls.
            if (currentTime > frameRate)
            {
                frame++;
                currentTime = 0;
            }
            currentTime++;
        }
    }
}
