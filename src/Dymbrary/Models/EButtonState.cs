namespace Dymbrary.Models
{
    public enum EButtonState
    {
        Disable,
        MouseOver
    }
}
