/*
 * Empty WrapperGlue subclass: no native calls, only a parameterless constructor.
 */
namespace IDRSNET
{
    internal class WGTextProperties : WrapperGlue
    {
        public WGTextProperties()
        {
        }
    }
}
