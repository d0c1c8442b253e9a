/*
 * Static helpers for the album jacket photo. Create adds the JacketPhoto prefab at the zero
 * position, 450×450, under transform and fills it. The other methods find the JacketPhoto
 * component on a given object and forward to its draw-order and position swaps.
 */
using UnityEngine;
using Game.Common.Factory;

namespace Game.Common.MyJacketImage
{
    public class JacketImage
    {

        public static GameObject Create(JacketData jacketData, Transform transform, bool isHalfSize = false)
        {
            Vector3 scale;
            // Half size scales every axis by 0.5, so the 450×450 rect draws at 225×225.
            if(isHalfSize)
                scale = new Vector3(0.5f, 0.5f, 0.5f);
            else
                scale = Vector3.one;

            GameObject jacketPhotoGameObject =  GameObjectFactory
                .Create("Game/Main/Album/Prefab/JacketPhoto", Vector2.zero, new Vector2(450, 450), scale, transform);

            JacketPhoto jacketPhoto = jacketPhotoGameObject.GetComponent<JacketPhoto>();
            jacketPhoto.Create(jacketData);
            return jacketPhotoGameObject;
        }

        public static void Create(JacketData jacketData, GameObject jacketPhotoGameObject)
        {
            JacketPhoto jacketPhoto = jacketPhotoGameObject.GetComponent<JacketPhoto>();
            jacketPhoto.Create(jacketData);
        }

        public static void IndexLayout(bool isLeftTop, GameObject jacketPhotoGameObject)
        {
            JacketPhoto jacketPhoto = jacketPhotoGameObject.GetComponent<JacketPhoto>();
            jacketPhoto.IndexLayout(isLeftTop);
        }
        /// <summary>
        /// Returns JacketPhoto's result, which is true when the left body was moved behind the
        /// right one.
        /// </summary>
        public static bool IndexLayoutSwitch(GameObject jacketPhotoGameObject)
        {
            JacketPhoto jacketPhoto = jacketPhotoGameObject.GetComponent<JacketPhoto>();
            return jacketPhoto.IndexLayoutSwitch();
        }
        /// <summary>
        /// Returns true when the bodies end up swapped, with the left body at rightPosition.
        /// </summary>
        public static bool PositionLayoutSwitch(Vector2 leftPosition, Vector2 rightPosition, GameObject jacketPhotoGameObject)
        {
            JacketPhoto jacketPhoto = jacketPhotoGameObject.GetComponent<JacketPhoto>();
            return jacketPhoto.PositionLayoutSwitch(leftPosition, rightPosition);
        }
    }
}
