/*
 * DefaultButton whose icon sprite is set through Icon. Without an assigned image, Awake takes the
 * second child Image.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zenject;

namespace Briletec
{

    public class IconButton : DefaultButton
    {

        public Image IconImage;

        public Sprite Icon { set { if (IconImage != null) { IconImage.sprite = value; } } }

        protected override void Awake()
        {
            if (IconImage == null)
            {
                IconImage = GetComponentsInChildren<Image>()[1];
            }
        }
    }
}
