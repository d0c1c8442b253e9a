/*
 * Static helpers for the event jacket photo. The first Create adds the EventJacketPhoto prefab at
 * 450×450 under transform, scaled by 0.5 when isHalfSize is set, and fills it from jacketData. The
 * second refills an existing object, which must carry an EventJacketPhoto component.
 */
using UnityEngine;

using Game.Events.Jacket;
using Game.Common.Factory;

namespace Game.Common.MyJacketImage
{
    public class EventJacketImage
    {

        public static GameObject Create(JacketData jacketData, Transform transform, bool isHalfSize = false)
        {
            Vector3 scale;
            if(isHalfSize)
                scale = new Vector3(0.5f, 0.5f, 0.5f);
            else
                scale = Vector3.one;

            GameObject jacketPhotoGameObject =  GameObjectFactory
                .Create("Game/Events/Jacket/Prefab/EventJacketPhoto", Vector2.zero, new Vector2(450, 450), scale, transform);

            EventJacketPhoto eventJacketPhoto = jacketPhotoGameObject.GetComponent<EventJacketPhoto>();
            eventJacketPhoto.Create(jacketData);
            return jacketPhotoGameObject;
        }

        public static void Create(JacketData jacketData, GameObject jacketPhotoGameObject)
        {
            EventJacketPhoto eventJacketPhoto = jacketPhotoGameObject.GetComponent<EventJacketPhoto>();
            eventJacketPhoto.Create(jacketData);
        }
    }
}
