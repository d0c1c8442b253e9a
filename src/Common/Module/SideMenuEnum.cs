/*
 * Side menu entries, with None at 0 and then MyPage at 1 through Menu at 6.
 */
namespace Game.Common.Module
{
	public enum SideMenuEnum
	{
        None = 0,
		MyPage,
        EventMyPage,
		Item,
		Shop,
		Album,
		Menu
	}
}
