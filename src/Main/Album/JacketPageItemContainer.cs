/*
 * Holds one jacket cell. SetData clears the cell's children, then creates the event-jacket prefab
 * for saves with group id 0, or the standard JacketPicture prefab for all others. It names the new
 * object after the save id and passes the save to it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using Game.Api.Model.PlayerSignIn;
using Game.Events.Jacekt;
using Game.Common.Data;
using Game.Common.Popup;
using Game.Common.Api.Model;
using Game.Common.MyJacketImage;
using Game.Common.Factory;
using Game.Common;

namespace Game.Main.Album
{
    public class JacketPageItemContainer : MonoBehaviour
    {
        private PlayerAlbumJacketSave jacketSave;

        private PlayerCharacterGroup currentPlayerGroup;

        public void SetData(PlayerCharacterGroup currentPlayerGroup, PlayerAlbumJacketSave jacketSave)
        {
            // Clearing runs first so a reused cell does not keep its previous jacket. Destroy
            // takes effect at the end of the frame, so the old children exist alongside the new
            // one until then.
            this.DestroyChildrenItem();
            this.jacketSave = jacketSave;
            this.currentPlayerGroup = currentPlayerGroup;

            // 活动自定义的JACKET
            if (jacketSave.m_character_group_id == 0) {
                GameObject jacketGameObject = GameObjectFactory.Create ("Game/Events/Jacket/Prefab/EventJacketPicture", this.gameObject.transform);
                jacketGameObject.name = "JacketPicture_" + jacketSave.id;
                var dlg = jacketGameObject.GetComponent<EventJacketPicture> ();
                dlg.jacketSaveId = jacketSave.id;
                dlg.CreateJacketPicture (jacketSave);
            } else {
										
                GameObject jacketGameObject = GameObjectFactory.Create ("Game/Main/Album/Prefab/JacketPicture", this.gameObject.transform);
                jacketGameObject.name = "JacketPicture_" + jacketSave.id;

                // The id and group are set before SetData; the id is read later when the picture
                // is tapped.
                JacketPicture jacketPicture = jacketGameObject.GetComponent<JacketPicture>();
                jacketPicture.jacketSaveId = jacketSave.id;
                jacketPicture.currentCharacterGroup = currentPlayerGroup;
                jacketPicture.SetData(jacketSave);
            }
        }

        private void DestroyChildrenItem()
        {
            int count = this.gameObject.transform.childCount;
            // Walks from the last child down, so 3 children are destroyed at indices 2, 1 and 0.
            for (int i = count; i > 0; i--)
            {
                Destroy(this.gameObject.transform.GetChild(i-1).gameObject);
            }
        }
        
    }
}
