/*
 * Holds event state shared across the event screens through one lazily created instance: whether
 * event mode is on and which event id is current. GetEvent resolves that id against master data,
 * and the background and status helpers work on the event it returns.
 */
using Game.Api.Model.PlayerSignIn;
using Game.Common.Api.Model;
using Game.Common.Assetbundle;
using Game.Common.Data;
using Game.Common.Factory;
using Game.Common.GlobalData;
using Game.Common.MasterEntities;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Events.Jacket
{
   public class EventInstance
    {

       public bool isEvent;
       public int currentEventId;
        /// <summary>
        /// Backing store for GetInstance, created on the first call and reused afterwards.
        /// </summary>
        private static EventInstance eventInstance;

        /// <summary>
        /// 背景
        /// </summary>
        /// <param name="transform"></param>
        public void CreateBgSprite(Transform transform)
        {
            if (transform == null)
                return;
            MEvents events = GetEvent();
         
            // The background object is created under transform, but the sprite setter is attached
            // to transform's own object; it loads the event's background image name from the
            // eventCharacter bundle into the new object's Image.
            GameObject gameobject = GameObjectFactory.CreateEventBg(transform);
            transform.gameObject.AddComponent<AssetBundleSpriteSetter>().CreateSprite(AssetBundleName.eventCharacter.ToString(), events.backgroud_image_resource_name, gameobject.GetComponent<Image>());
        }

        public int GetEventEffectStatus()
        {
          
            MEvents events = GetEvent();
            DateTime start = DateTime.Parse(events.start_at);
            DateTime end = DateTime.Parse(events.end_at);
            // Returns 2 once the end time has passed, 3 before the start time, and 1 otherwise.
            // For example, a start of yesterday and an end of tomorrow gives 1, with both bounds
            // compared against local DateTime.Now.
            if (end < DateTime.Now)
            {
                return 2;
            }
            else if (start > DateTime.Now)
            {
                return 3;
            }
            else
            {
                return 1;
            }
        }
        /// <summary>
        /// 获取当前event的主角对象
        /// </summary>
        /// <returns>The current event character.</returns>
        public EventCharacter GetCurrentEventCharacter()
        {
            EventCharacter eventCharacter = null;
            Dictionary<int, EventCharacter> eventcharacterDictionary = PlayerDataGetter.GetEventCharacterDictionary();
            if (eventcharacterDictionary == null)
            {
                return eventCharacter;
            }
            // Returns the first entry whose is_current is non-zero, or null if there is no
            // dictionary or no entry is marked current.
            foreach (var item in eventcharacterDictionary)
            {
                if (item.Value.is_current == 0)
                {
                    continue;
                }
                eventCharacter = item.Value;
                break;
            }
            return eventCharacter;
        }
     
        //获取当前活动数据
        public MEvents GetEvent()
        {   
            // An id of 0 yields null. Otherwise the events table is scanned entry by entry, and
            // null is returned when no event has the id.
            if(currentEventId!=0)
            {
                System.Collections.Hashtable eventTable = MasterData.eventsHb;
                foreach (System.Collections.DictionaryEntry item in eventTable)
                {
                    if ((item.Value as MEvents).id == currentEventId)
                    return (item.Value as MEvents);
                }
               
            }
            return null;
        }

        //Get事件数据
        public static EventInstance GetInstance()
        {
            if (eventInstance == null)
            {
                eventInstance = new EventInstance();
            }
            return eventInstance;
        }
    }
}
