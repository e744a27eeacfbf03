/*
 * Wraps the tk2dSprite on the same object with helpers for position, scale, colour, bounds and
 * sprite name. Sprite finds and caches the component on first use, and every other member goes
 * through it. When ENGLISH_CHANGE_FLG is set and the language is English, Start switches the
 * sprite to the default name plus Define.TEXTURE_ENGLISH_NAME; later enables switch between the
 * two names.
 */
using UnityEngine;
using System;

public class tk2dSpriteController : MonoBehaviour
{
	

		/// <summary>
		/// When false, Start and OnEnable leave the sprite name alone.
		/// </summary>
		public bool ENGLISH_CHANGE_FLG; 
		
		protected string mDefTextureName;
		protected tk2dSprite mThisSprite;
		protected string mTextureName;

		void Start () {
				// A default name set earlier is kept; otherwise the current sprite's name becomes
				// the default.
				if( string.IsNullOrEmpty(mDefTextureName) )
				{
					mDefTextureName = TextureName;
				}
				if( Define.IsEnglishLanguage() && ENGLISH_CHANGE_FLG)
				{	
					TextureName = mDefTextureName + Define.TEXTURE_ENGLISH_NAME;
					Debug.Log("TextureName = " + TextureName);	
				}
		}
		
		/// <summary>
		/// Runs before Start on the first enable, while mDefTextureName is still null, so only
		/// later enables switch the name.
		/// </summary>
		void OnEnable(){
				if(ENGLISH_CHANGE_FLG && mDefTextureName != null)
				{
						if(Define.IsEnglishLanguage())
						{	
								if(TextureName != mDefTextureName + Define.TEXTURE_ENGLISH_NAME)
								{
									TextureName = mDefTextureName + Define.TEXTURE_ENGLISH_NAME;
								}
						}else{
								if(TextureName != mDefTextureName)
								{
									TextureName = mDefTextureName;
								}
						}
				}
		}
	
	public Vector3 GetSize ()
	{
		return Sprite.GetBounds().size;
	}
	
	// X座標の調整
	public void SetPositionX (float x) {
		// Each position helper changes one world-space axis of the sprite's transform and keeps
		// the other two.
		Vector3 calcTransForm = Sprite.transform.position;
		calcTransForm.x = x;
		Sprite.transform.position = calcTransForm;
	}

	// Y座標の調整
	public void SetPositionY (float y) {
		Vector3 calcTransForm = Sprite.transform.position;
		calcTransForm.y = y;
		Sprite.transform.position = calcTransForm;
	}

	// Z座標の調整
	public void SetPositionZ (float z) {
		Vector3 calcTransForm = Sprite.transform.position;
		calcTransForm.z = z;
		Sprite.transform.position = calcTransForm;
	}
	
	// サイズの調整
	public void SetScale (float scale = 1.0f) {
		// Sets x and y to the same factor and keeps z; calling it with no argument resets them to
		// 1.
		Vector3 calcScale = Sprite.scale;
		calcScale.x = calcScale.y = scale;
		Sprite.scale = calcScale;
	}
	
	public void SetScale (float width,float height) {
		Vector3 calcScale = Sprite.scale;
		calcScale.x = width;
		calcScale.y = height;
		Sprite.scale = calcScale;
	}
	
	public void SetScale (Vector2 scale) {
		// The Vector2 converts to a Vector3 with z set to 0; the Scale property setter also uses
		// this overload.
		Sprite.scale = scale;
	}

	public void SetCollectionData (tk2dSpriteCollectionData newCollection) {
		// Switches to the given collection and shows its sprite with id 0.
		Sprite.SetSprite (newCollection, 0);
	}
	
		public tk2dSprite Sprite
		{
			get
			{
				if( null == mThisSprite )
				{
					mThisSprite = this.GetComponent<tk2dSprite>();
				}
		
				return mThisSprite;
			}
		}

		/**
		 * 色設定：R
		 */
		public float ColorR
		{
			get
			{
				return( this.Sprite.color.r );
			}
			set
			{
				Color calcColor = this.Sprite.color;
				calcColor.r = value;
				this.Sprite.color = calcColor;
			}
		}
		
		/**
		 * 色設定：G
		 */
		public float ColorG
		{
			get
			{
				return( this.Sprite.color.g );
			}
			set
			{
				Color calcColor = this.Sprite.color;
				calcColor.g = value;
				this.Sprite.color = calcColor;
			}
		}
	/**
	 * 色設定：B
	 */
	public float ColorB
	{
		get
		{
			return( this.Sprite.color.b );
		}
		set
		{
			Color calcColor = this.Sprite.color;
			calcColor.b = value;
			this.Sprite.color = calcColor;
		}
	}
		
		/**
		 * 色設定：A
		 */
		public float ColorA
		{
			get
			{
				return( this.Sprite.color.a );
			}
			set
			{
				Color calcColor = this.Sprite.color;
				calcColor.a = value;
				this.Sprite.color = calcColor;
			}
		}
		
		/**
		 * 色設定
		 */
		public Color Color
		{
				get
				{
						return( this.Sprite.color );
				}
				set
				{
						this.Sprite.color = value;
				}
		}

		/**
		 * SpriteColor
		 */
		public Color SpriteColor
		{
			get
			{
				return( this.Sprite.color );
			}
			set
			{
				this.Sprite.color = value;
			}
		}

		public string TextureName
		{
			get
			{
					if( mTextureName == null )
					{
							// A missing tk2dSprite is logged by object name. The lookup then
							// throws NullReferenceException, which is caught, and an empty name is
							// cached, so later reads don't retry.
							if( this.Sprite == null ){
								Debug.Log ("Name = " + this.gameObject.name);
							}
						    try
						   {
								mTextureName = this.Sprite.Collection.inst.spriteDefinitions[this.Sprite.spriteId].name;	
									
							}catch( NullReferenceException e )
							{
									mTextureName = string.Empty;
								
							}
					}

					return mTextureName;
			}
			set
			{
					mTextureName = value;
					// Only the sprite id is assigned here, from a lookup of the name in the
					// current collection.
					this.Sprite.spriteId = this.Sprite.GetSpriteIdByName( value );
			}
		}

		/**
		 *	スケール値設定・取得
		 */
		public Vector2 Scale
		{
			//	取得
			get{
					return( this.Sprite.scale );
			}
			
			//	設定
			set{
					this.SetScale( value );
			}
		}
		
		//	Xのみstrusを変更
		public float ScaleX
		{
			//	取得
			get{
					return( this.Sprite.scale.x );
			}
			
			//	設定
			set{
					Vector3 calcVector= this.Sprite.scale;
					calcVector.x = value;
					this.Sprite.scale = calcVector;
			}
		}
		
		//	Yのみstrusを変更
		public float ScaleY
		{
			//	取得
			get{
					return( this.Sprite.scale.y );
			}
			
			//	設定
			set{
					Vector3 calcVector= this.Sprite.scale;
					calcVector.y = value;
					this.Sprite.scale = calcVector;
			}
		}
		
		/**	取得のみ	*/
		public Vector3 Size
		{
			get
			{	
				return( this.Sprite.GetBounds().size );
			}
		}	
		
		/**
		 *	コレクションデータ
		 *	スプライトの時は Collection プロパティでのみ取得可能。
		 */
		public tk2dSpriteCollectionData CollectionData{
			get{
				return( this.Sprite.Collection );
			}
		}	
}
