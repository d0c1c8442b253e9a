/*
 * Renders a preview of a two-character jacket set. SetData takes a character group, gets its two
 * characters and loads body, face and make sprites from asset bundles into the left and right
 * figures. IndexLayout then places the bodies and sets the draw order from
 * JacketCharacterData.IsLeftTop.
 */
using Game.Common.Assetbundle;
using Game.Common.Data;
using Game.Common.Api.Model;
using UnityEngine;
using Game.Common.MyJacketImage;
using Game.Common.GlobalData;
using UnityEngine.UI;
using System.Collections.Generic;
namespace Game.Main.Jacket
{
public class SetPage : MonoBehaviour
{
	/// <summary>
	/// Anchored positions for front and back, which IndexLayout swaps between them.
	/// </summary>
	private Vector2 leftVector = new Vector2( -100f , -184f );
	private Vector2 rightVector = new Vector2( 135f , -187f );
	/// <summary>
	/// Fixed anchored positions of the left and right bodies, reapplied on every layout.
	/// </summary>
	private Vector2 bodyLeft = new Vector2( -100f , -25f );
	private Vector2 bodyRight = new Vector2( 115f , -25f );
	public GameObject left;
	public GameObject right;
	public GameObject front;
	public GameObject back;
	private BELPlayerCharacterGroup currentCharacterGroup;

	private void Start()
	{
	}
	public void SetData( BELPlayerCharacterGroup currentCharacterGroup )
	{
		this.currentCharacterGroup = currentCharacterGroup;
		// The flag picks which of the group's two characters is fetched: the first feeds the left
		// figure and the second the right.
		BELPlayerCharacter playerCharacter = JacketCharacterData.GetPlayerCharacter( currentCharacterGroup , true );
		BELPlayerCharacter playerCharacter2 = JacketCharacterData.GetPlayerCharacter( currentCharacterGroup , false );
		// Each image name combines the character id with the material's image, so every sprite
		// follows the material worn.
		List<JacketImageData> facebgData = new List<JacketImageData>();
		List<JacketImageData> makeingData = new List<JacketImageData>();
		// Face images go to the Image under each figure's child named Image, make images to the
		// child named make.
		facebgData.Add( new JacketImageData( JacketCharacterData.GetImageName( playerCharacter.character.id , MasterData.GetMJacketMaterialImage( playerCharacter.faceJacketMaterial.id ) ) , left.transform.Find( "Image" ).GetComponentInChildren<Image>() ) );
		facebgData.Add( new JacketImageData( JacketCharacterData.GetImageName( playerCharacter2.character.id , MasterData.GetMJacketMaterialImage( playerCharacter2.faceJacketMaterial.id ) ) , right.transform.Find( "Image" ).GetComponentInChildren<Image>() ) );
		makeingData.Add( new JacketImageData( JacketCharacterData.GetImageName( playerCharacter.character.id , MasterData.GetMJacketMaterialImage( playerCharacter.makingJacketMaterial.id ) ) , left.transform.Find( "make" ).GetComponent<Image>() ) );
		makeingData.Add( new JacketImageData( JacketCharacterData.GetImageName( playerCharacter2.character.id , MasterData.GetMJacketMaterialImage( playerCharacter2.makingJacketMaterial.id ) ) , right.transform.Find( "make" ).GetComponent<Image>() ) );
		// Each call adds a new AssetBundleSpriteSetter to this object, so every SetData adds four;
		// bodies are set one by one, faces and makes in batches.
		gameObject.AddComponent<AssetBundleSpriteSetter>().CreateSprite( AssetBundleName.body.ToString() , JacketCharacterData.GetImageName( playerCharacter.character.id , MasterData.GetMJacketMaterialImage( playerCharacter.bodyJacketMaterial.id ) ) , this.left.GetComponent<Image>() );
		gameObject.AddComponent<AssetBundleSpriteSetter>().CreateSprite( AssetBundleName.body.ToString() , JacketCharacterData.GetImageName( playerCharacter2.character.id , MasterData.GetMJacketMaterialImage( playerCharacter2.bodyJacketMaterial.id ) ) , this.right.GetComponent<Image>() );
		gameObject.AddComponent<AssetBundleSpriteSetter>().CreateSprites( AssetBundleName.face.ToString() , facebgData );
		gameObject.AddComponent<AssetBundleSpriteSetter>().CreateSprites( AssetBundleName.make.ToString() , makeingData );
		bool isLeftTop = JacketCharacterData.IsLeftTop( currentCharacterGroup );
		IndexLayout( isLeftTop );
	}
	private void IndexLayout( bool isLeftTop )
	{
		left.transform.GetComponent<RectTransform>().anchoredPosition = this.bodyLeft;
		right.transform.GetComponent<RectTransform>().anchoredPosition = this.bodyRight;
		// In Unity UI later siblings draw on top: with isLeftTop the left body at index 1 covers
		// the right, otherwise the reverse. Front always stays above back, and only its position
		// changes, to leftVector when the left is on top and to rightVector otherwise.
		if ( isLeftTop )
		{
			left.GetComponent<Image>().rectTransform.SetSiblingIndex( 1 );
			right.GetComponent<Image>().rectTransform.SetSiblingIndex( 0 );
			front.GetComponent<Image>().rectTransform.SetSiblingIndex( 1 );
			back.GetComponent<Image>().rectTransform.SetSiblingIndex( 0 );
			front.GetComponent<RectTransform>().anchoredPosition = this.leftVector;
			back.GetComponent<RectTransform>().anchoredPosition = this.rightVector;
		}
		else
		{
			left.GetComponent<Image>().rectTransform.SetSiblingIndex( 0 );
			right.GetComponent<Image>().rectTransform.SetSiblingIndex( 1 );
			front.GetComponent<Image>().rectTransform.SetSiblingIndex( 1 );
			back.GetComponent<Image>().rectTransform.SetSiblingIndex( 0 );
			back.GetComponent<RectTransform>().anchoredPosition = this.leftVector;
			front.GetComponent<RectTransform>().anchoredPosition = this.rightVector;
		}
	}
}
}
