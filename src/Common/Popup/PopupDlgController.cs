/*
 * Builds ConfirmDlg popups under the scene's UI container. One Popup overload takes text content,
 * or a prefab path when isPrefab is true; the other takes an existing GameObject plus its position
 * and scale. Both set the title and content, assign the button list and call Show last. Show
 * builds the buttons from that list and only logs when the list is null, so it must be assigned
 * first.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.Common.Delegate;
using Game.Common.Factory;
using Game.Common.Language;
using Game.Common.Scene;

namespace Game.Common.Popup
{
	public class PopupDlgController 
	{
		public PopupDlgController ()
		{
		}

        public static GameObject Popup (string title, string content, List<ConfirmButton> confirmButtonList, bool isPrefab = false)
		{
			return InstantiateDlg (title, content, confirmButtonList, isPrefab);
		}

        public static GameObject Popup (string title, GameObject content, Vector2 anchoredPosition, Vector3 localScale, List<ConfirmButton> confirmButtonList)
        {
			return InstantiateDlg (title, content, anchoredPosition, localScale, confirmButtonList);
        }

        private static GameObject InstantiateDlg (string title, GameObject content, Vector2 anchoredPosition, Vector3 localScale, List<ConfirmButton> confirmButtonList) 
        {
			GameObject g = GameObjectFactory.Create ("Game/Common/Prefab/ConfirmDlg", SceneConstant.UIContainer.transform);
        	ConfirmDlg dlg = g.GetComponent <ConfirmDlg> ();
			dlg.title.text = title;
			CreatePrefab (dlg, content, anchoredPosition, localScale);
			dlg.confirmButtonList = confirmButtonList;
			dlg.Show ();
			return g;
        }

        private static void CreatePrefab (ConfirmDlg confirmDlg, GameObject content, Vector2 anchoredPosition, Vector3 localScale)
		{
			confirmDlg.prefab = content;
			// Setting transform.parent keeps the world transform, so scale and anchored position
			// are assigned after reparenting; this way they end up with the caller's values inside
			// the dialog's content area.
			content.transform.parent = confirmDlg.content;
			RectTransform contentRectTransform = content.GetComponent <RectTransform> ();
			contentRectTransform.localScale = localScale;
			contentRectTransform.anchoredPosition = anchoredPosition;
		}

		private static GameObject InstantiateDlg (string title, string content, List<ConfirmButton> confirmButtonList, bool isPrefab) 
        {
			GameObject g = GameObjectFactory.Create ("Game/Common/Prefab/ConfirmDlg", SceneConstant.UIContainer.transform);
        	ConfirmDlg dlg = g.GetComponent <ConfirmDlg> ();
			dlg.title.text = title;
			if (!isPrefab) {
				dlg.textField.text = content;
			}else{
                // With isPrefab, content is a prefab path that is instantiated beside the text
                // field, and the text field keeps whatever text the prefab had.
                dlg.prefab = GameObjectFactory.Create(content, dlg.textField.transform.parent);
			}
			dlg.confirmButtonList = confirmButtonList;
			dlg.Show ();
			return g;
		}
	}

}
