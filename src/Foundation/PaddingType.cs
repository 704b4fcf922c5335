/*
 * Names padding choices: every side, none, one axis, or all but one side.
 */
namespace Oblalix.Web.Foundation;

public enum PaddingType
{
    All, AllSeven,None,Horizontal,Vertical,NoBottom,NoTop,NoLeft,NoRight
}
