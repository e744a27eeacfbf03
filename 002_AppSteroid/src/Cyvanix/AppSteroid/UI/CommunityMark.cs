using UnityEngine;
using Cyvanix.AppSteroid.UI;
using Cyvanix.AppSteroid;
using Cyvanix.AppSteroid.Models;
#if !UNITY_EDITOR
using Cyvanix.AppSteroid.Api.Gui;
#endif

namespace Cyvanix.AppSteroid.UI
{
	public class CommunityMark : MonoBehaviour
	{
		public tk2dSprite mark;
		public float repeatRate = 60f;
		public float tweenDuration = 0.5f;
		
		Vector2 rectTransform;
		public FasTween.EaseType easetype;
		
		void Start()
		{
			mark.gameObject.SetActive(false);
			rectTransform = Vector2.zero;
		}

		void OnEnable()
		{
			// 指定した間隔で処理を繰り返し実行してくれる  
			InvokeRepeating ("CheckNotification", 0.5f, repeatRate);
			
			FASEvent.OnGroupMessageCreated += OnGroupMessageCreated;
			FASEvent.OnDirectMessageCreated += OnDirectMessageCreated;
			FASEvent.OnFriendshipRequestCreated += OnFriendshipRequestCreated;
		}
		
		void OnDisable()
		{
			FASEvent.OnGroupMessageCreated -= OnGroupMessageCreated;
			FASEvent.OnDirectMessageCreated -= OnDirectMessageCreated;
			FASEvent.OnFriendshipRequestCreated -= OnFriendshipRequestCreated;
			CancelInvoke ("CheckNotification");
		}
		
		
		void OnApplicationPause (bool paused)
		{
			if(Time.frameCount == 0) //初回起動のタイミングではスルーする
			{
				return;
			}
			if(!paused)
			{
				CheckNotification();
			}
		}
		
		void CheckNotification()
		{
			FASGui.HasNotifcations( (hasNotifications)=>
			{
				if(this == null || gameObject == null)
				{
					return;
				}

				SetNotification(hasNotifications);
			});
		}
		
		void OnGroupMessageCreated (GroupMessage gm)
		{
			SetNotification(true);
		}
		
		void OnDirectMessageCreated (DirectMessage dm)
		{
			SetNotification(true);
		}
		
		void OnFriendshipRequestCreated (User user)
		{
			SetNotification(true);
		}

		void On (GroupMessage gm)
		{
			SetNotification(true);
		}

		void SetNotification(bool hasNotifications)
		{
			if(hasNotifications)
			{
				mark.gameObject.SetActive(true);
				FasTween.ValueTo (gameObject, FasTween.Hash (
						"from", rectTransform,
						"to", Vector2.one,
						"time", tweenDuration,
						"easetype", easetype,
				        "onupdate", "UpdateSize"
						)
					);
			}
			else
			{
				FasTween.ValueTo (gameObject, FasTween.Hash (
						"from", rectTransform,
						"to", Vector2.zero,
						"time", tweenDuration,
						"easetype", easetype,
						"onupdate", "UpdateSize",
						"oncomplete", "OnCompleteHide"
						)
					);
			}
		}
		
		void UpdateSize(Vector2 value)
		{
			rectTransform = value;
			
			mark.gameObject.transform.localScale = rectTransform;
		}

		void OnCompleteHide()
		{
			mark.gameObject.SetActive(false);
		}
	}
}
