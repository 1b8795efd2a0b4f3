/*
 * Declares an empty WrapperGlue subclass with no members of its own.
 */
namespace IDRSNET
{
    internal class WGImageFileFormat : WrapperGlue
    {
    };
}
