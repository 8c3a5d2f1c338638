/*
 * StatusIsSuccess counts only status values above zero as success; zero and negative values are
 * failures.
 */
namespace GooglePlayGames.BasicApi
{
    public class CommonTypesUtil
    {
        public CommonTypesUtil()
        {
        }

        public static bool StatusIsSuccess(ResponseStatus status)
        {
            return status > 0;
        }
    }
}
