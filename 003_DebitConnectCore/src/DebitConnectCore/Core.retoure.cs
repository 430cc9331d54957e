/*
 * Adds a retoure instance to Core beside its other component fields.
 */
namespace DebitConnectCore
{
    public partial class Core
    {
        public retoure retoure = new retoure();
    }
}
