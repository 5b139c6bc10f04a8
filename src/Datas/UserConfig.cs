/*
 * Holds a user's nickname, coin count and avatar, plus two cash amounts kept as strings.
 */
namespace Datas
{
    public class UserConfig
    {
        public string nickname;
        public int gameCoin;
        public string cashBalance;
        public string headAvatar;
        public string cashLuckmoney;
    }
}
