
/*
 * Declares a three-member choice whose members take values 0, 1, 2.
 */
namespace VisionCore.Component
{
    public enum EControlType
    {
        Input,
        Link,
        Both
    }
}
