/*
 * Wraps the tk2dSlicedSprite on the same object with properties for sprite name, dimensions,
 * colour, borders and scale. When ENGLISH_CHANGE_FLG is set, it swaps to the default name plus
 * Define.TEXTURE_ENGLISH_NAME. It reuses the inherited mDefTextureName and mTextureName fields but
 * declares its own Start, OnEnable and TextureName, which act on Sliced instead of Sprite.
 */
using UnityEngine;
using System;

public class tk2dSlicedController : tk2dSpriteController
{		
		protected tk2dSlicedSprite mThisSliced;
	void Start () {
		
			// Records the name before any swap so that OnEnable can later switch between the
			// default and English names.
			mDefTextureName = TextureName;
			if( Define.IsEnglishLanguage() && ENGLISH_CHANGE_FLG)
			{	
				TextureName = mDefTextureName + Define.TEXTURE_ENGLISH_NAME;
			}
	}
	
	/// <summary>
	/// Unity runs OnEnable before Start, so on the first enable mDefTextureName is still null and
	/// nothing happens; later enables bring the texture back in line with the language.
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

		public string TextureName
		{
			get
			{
					// The name is read once and cached. If any step of the lookup is null, the
					// caught NullReferenceException caches an empty string, and later reads return
					// it without retrying.
					if( mTextureName == null )
					{
							try
							{
									mTextureName = this.Sliced.Collection.inst.spriteDefinitions[this.Sliced.spriteId].name;														
							}
							catch( NullReferenceException e )
							{
									mTextureName = string.Empty;								
							}
					}

					return mTextureName;
			}
			set
			{
					mTextureName = value;
					// The name is resolved to an id in the current collection, and SetSprite
					// applies it at once.
					this.Sliced.spriteId = this.Sliced.GetSpriteIdByName( value );
					this.Sliced.SetSprite( this.Sliced.spriteId );
			}
		}

		public Vector2 Dimensions 
		{
			get { 
				return this.Sliced.dimensions;
			}
			set { 
				// The dimension setters share the static CalcManager.mCalcVector2 scratch vector.
				// DimensionsX and DimensionsY copy the other axis from the current dimensions, so
				// only one axis changes.
				CalcManager.mCalcVector2 = value;
				this.Sliced.dimensions = CalcManager.mCalcVector2; 
			}
		}

		public float DimensionsX 
		{
			get { 
				return this.Sliced.dimensions.x;
				
			}
			set { 
				CalcManager.mCalcVector2.x = value;
				CalcManager.mCalcVector2.y = this.Sliced.dimensions.y;
				this.Sliced.dimensions = CalcManager.mCalcVector2;
			}
		}
		
		public float DimensionsY 
		{
			get { 
				return this.Sliced.dimensions.y;
			}
			set { 
				CalcManager.mCalcVector2.x = this.Sliced.dimensions.x;
				CalcManager.mCalcVector2.y = value;
				this.Sliced.dimensions = CalcManager.mCalcVector2;
			}
		}
		
		public tk2dSlicedSprite Sliced
		{
			get
			{
				if( null == mThisSliced )
				{
					mThisSliced = this.GetComponent<tk2dSlicedSprite>();
				}
				
				return mThisSliced;
			}
		}
		
		/**
		 * 色設定：R
		 */
		public float ColorR
		{
			get
			{
				return( this.Sliced.color.r );
			}
			set
			{
				// Color is a struct, so each channel setter copies it, changes one channel and
				// writes the copy back to the sprite.
				Color calcColor = this.Sliced.color;
				calcColor.r = value;
				this.Sliced.color = calcColor;
			}
		}
		
		/**
		 * 色設定：G
		 */
		public float ColorG
		{
			get
			{
				return( this.Sliced.color.g );
			}
			set
			{
				Color calcColor = this.Sliced.color;
				calcColor.g = value;
				this.Sliced.color = calcColor;
			}
		}
		/**
		 * 色設定：B
		 */
		public float ColorB
		{
			get
			{
				return( this.Sliced.color.b );
			}
			set
			{
				Color calcColor = this.Sliced.color;
				calcColor.b = value;
				this.Sliced.color = calcColor;
			}
		}
		
		/**
		 * 色設定：A
		 */
		public float ColorA
		{
			get
			{
				return( this.Sliced.color.a );
			}
			set
			{
				Color calcColor = this.Sliced.color;
				calcColor.a = value;
				this.Sliced.color = calcColor;
			}
		}
		
		/**
		 * 色設定
		 */
		public Color Color
		{
			get
			{
				return( this.Sliced.color );
			}
			set
			{
				this.Sliced.color = value;
			}
		}
		
		/**
		 * 色設定
		 */
		public Color32 Color32
		{
			get
			{
				// Color and Color32 convert implicitly, so this reads and writes the same colour
				// as Color.
				return( this.Sliced.color );
			}
			set
			{
				this.Sliced.color = value;
			}
		}
		
		/**
		 *	Sliced用スケール取得・設定
		 */
		public float BorderLeft
		{
			//	取得
			get{
					return( this.Sliced.borderLeft );
			}

			//	設定
			set{
					this.Sliced.borderLeft = value;
			}
		}
		
		public float BorderRight
		{
			//	取得
			get{
					return( this.Sliced.borderRight );
			}
			
			//	設定
			set{
					this.Sliced.borderRight = value;
			}
		}

		public float BorderTop
		{
			//	取得
			get{
					return( this.Sliced.borderTop );
			}
			
			//	設定
			set{
					this.Sliced.borderTop = value;
			}
		}

		public float BorderBottom
		{
			//	取得
			get{
					return( this.Sliced.borderBottom );
			}
			
			//	設定
			set{
					this.Sliced.borderBottom = value;
			}
		}

		/**
		 *	スケール値設定・取得
		 */
		public Vector2 Scale
		{
			//	取得
			get{
					return( this.Sliced.scale );
			}
			
			//	設定
			set{
					// The sprite's scale is a Vector3; this setter replaces x and y and keeps the
					// existing z.
					Vector3 calcVector= this.Sliced.scale;
					calcVector.x = value.x;
					calcVector.y = value.y;
					this.Sliced.scale = calcVector;
			}
		}
		
		//	Xのみstrusを変更
		public float ScaleX
		{
			//	取得
			get{
					return( this.Sliced.scale.x );
			}
			
			//	設定
			set{
					Vector3 calcVector= this.Sliced.scale;
					calcVector.x = value;
					this.Sliced.scale = calcVector;
			}
		}
		
		//	Yのみstrusを変更
		public float ScaleY
		{
			//	取得
			get{
					return( this.Sliced.scale.y );
			}
			
			//	設定
			set{
					Vector3 calcVector= this.Sliced.scale;
					calcVector.y = value;
					this.Sliced.scale = calcVector;
			}
		}
}
