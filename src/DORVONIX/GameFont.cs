/*
 * Shows an integer as a row of Image digits, each picked from font_sprites by sprite name, with
 * '-' and '+' mapped to the sprites named by NEGATIVE and POSITIVE. The value setter writes
 * characters into images from left to right and hides the rest. The getter rebuilds the string
 * from the active images and parses it back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DORVONIX
{
    public class GameFont : MonoBehaviour
    {

        static string NEGATIVE = "negative";
        static string POSITIVE = "positive";

        public bool isShowPositive;
        public List<Sprite> font_sprites;
        public Image[] images;

        public int value
        {
            get
            {
                return int.Parse(getStringBySpriteName());
            }
            set
            {
                string str = value.ToString();

                // Zero never gets a sign, while with isShowPositive 25 becomes "+25" and fills
                // images 0 to 2 with the positive, 2 and 5 sprites.
                if ((value > 0 && isShowPositive))
                {
                    str = "+" + str;
                }


                // Characters past images.Length are dropped, and a character with no matching
                // sprite leaves that Image's sprite null.
                for (int i = 0; i < images.Length; i++)
                {
                    if (i < str.Length)
                    {
                        images[i].sprite = getSpriteByName(str.Substring(i, 1));
                        images[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        images[i].gameObject.SetActive(false);
                    }
                }
            }
        }

        Sprite getSpriteByName(string value)
        {
            if (value == "-")
            {
                value = NEGATIVE;
            }
            if (value == "+")
            {
                value = POSITIVE;
            }

            // The first sprite whose name equals the character or sign name wins, and null comes
            // back if none matches.
            foreach (var item in font_sprites)
            {
                if (item.name == value)
                {
                    return item;
                }
            }
            return null;
        }

        string getStringBySpriteName()
        {
            string str = "";
            for (int i = 0; i < images.Length; i++)
            {
                // Reading stops at the first hidden image, so after Start hides them all the
                // string is empty and int.Parse in the getter throws.
                if (!images[i].gameObject.activeSelf)
                {
                    break;
                }
                if (images[i].sprite.name == NEGATIVE)
                {
                    str += "-";
                    continue;
                }
                if (images[i].sprite.name == POSITIVE)
                {
                    str += "+";
                    continue;
                }
                str += images[i].sprite.name;
            }
            return str;
        }

        void Start()
        {

            foreach (var item in images)
            {
                item.gameObject.SetActive(false);
            }

        }

        public void printvalue()
        {
            print(value);
        }


        // Update is called once per frame
        void Update()
        {

        }
    }

}
