// The jacket-part kinds of login-bonus rewards, numbered like m_jacket_material.type
// (and Game.Common.GlobalData.ItemType): logo 1, effect 2, make 3, face 4, body 5, background 6.
namespace Game.Main.Present
{
    public enum EType
    {
        special_logo = 1,
        special_effect = 2,
        special_make = 3,
        special_face = 4,
        special_body = 5,
        special_background = 6,
    }
}
