/*
 * Holds a reward result: a flow id and a list of reward entries, each with a name, image URL,
 * count and type. All entry fields are kept as strings.
 */
using System.Collections.Generic;

namespace Datas
{
    public class GameReward
    {
        public class RewardInfo
        {
            public string elementsName;

            public string imgUrl;
            public string num;

            /// <summary>
            /// 0:头像 1：道具 2：现金卡
            /// </summary>
            public string rewardType;
        }

        public int flowId;

        public List<RewardInfo> rewardDtoList;
    }
}
