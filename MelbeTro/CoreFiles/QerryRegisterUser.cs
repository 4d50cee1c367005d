/*
 * Plain data holder with a single public string field, macip, which stays null until assigned.
 */
namespace MelbeTro.CoreFiles
{
    class QerryRegisterUser
    {
        public string macip;
    }
}
