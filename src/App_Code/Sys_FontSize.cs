// Font sizes of the login page's look (_Default keeps one; it calls no member).
public class Sys_FontSize
{
}
