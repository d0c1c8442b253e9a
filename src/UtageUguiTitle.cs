/*
 * Title screen view; each tap handler closes this view and then opens its target, and the load,
 * config and gallery views receive this view.
 */
using UnityEngine;
using Utage;

[AddComponentMenu("Utage/TemplateUI/Title")]
public class UtageUguiTitle : UguiView
{
	public UtageUguiMainGame mainGame;
	public UtageUguiConfig config;
	public UtageUguiSaveLoad load;
	public UtageUguiGallery gallery;

	/// <summary>
	/// Unlike the other handlers, this one passes no reference to this view.
	/// </summary>
	public void OnTapStart()
	{
		Close();
		mainGame.OpenStartGame();
	}

	public void OnTapLoad()
	{
		Close();
		load.OpenLoad(this);
	}

	public void OnTapConfig()
	{
		Close();
		config.Open(this);
	}

	public void OnTapGallery()
	{
		Close();
		gallery.Open(this);
	}
}
