/*
 * Distinguishes between a mesh renderer and a skinned mesh renderer as enum values.
 */
namespace DigitalOpus.MB.Core
{
    public enum MB_RenderType
    {
        meshRenderer,
        skinnedMeshRenderer
    }
}
