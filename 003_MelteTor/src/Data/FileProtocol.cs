/*
 * Declares an internal data class that has no members.
 */
namespace MelteTor.Data
{
    internal class FileProtocol
    {

    }
}
