/*
 * Two template fonts, ChatThai = 1 and Rsu = 3.
 */
namespace Dallanix
{
    public enum TemplateFont
    {
        ChatThai = 1,
        Rsu = 3
    }
}
