// Stand-in for Meta's Interaction SDK input namespace (Oculus.Interaction.Input), which src only imports.
namespace Oculus.Interaction.Input
{
    public enum Handedness { Left, Right }
}
