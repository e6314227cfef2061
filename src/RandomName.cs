/*
 * Gives the attached Text a player name that persists across sessions. On the first run a random
 * entry from the list is stored under "playerNameID", and every later run shows the stored value.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class RandomName : MonoBehaviour
{
  /// <summary>
  /// Some entries appear twice, so those names are more likely to be drawn.
  /// </summary>
  private string[] names = new string[] {
    "游客14380", "Sir.低调.", "⒈oo漁の戀ぬ", "佛、心、缘", "￡爱吃糖的鱼＆", "２.是一种笵er﹌.", "丿Max_摧残灬", "醉荭顔", "承蒙时光不弃", "安朵°",
    "奉旨泡妞", "滚，离莪远点", "②④K纯屌丝", "Ω糖果果☆", "梦在深巷", "姐的心事尔等岂懂", "你瞎啊撞我心上来", "堇年。", "生气撒娇耍赖皮", "〆浪漫式乖乖、",
    "唸﹏、奴嬌", "Rain丶东方鱼", "恋へ星空゜", "巛Baby丶尕熙灬", "愁绪ヽ几多深", "Renヽ矜持、", "断翅、锥心～", "、笨到不可理喻", "何必当真り丶", "此号被KO",
    "梁楠~", "丶小资情调丿", "久爱不腻深爱不弃", "时光深巷少女与猫ゝ", "得之我幸失之我命", "总有逗比挑衅本宫", "最霸气的八字网名1", "房山新房", "房山新房", "激光切割价格",
    "激光切割价格", "自动螺丝组装机", "自动螺丝组装机", "时光静好、岁月安然", "小三都是收废品的", "被时光没收的纯真", "左手倒影〝右手年华", "爱吃喵喵的鱼i", "靠近你、温暖我", "此帐户未开通",
    "路还长别猖狂", "夢已醒心已傷", "静听丶一季花开", "谁先走谁是狗i", "草泥马~驾驾驾", "你魅你媚你妹", "也許丶ωō沒資格°", "从此节操是路人ペ", "地球太危险我要回火星", "降妞十巴掌、",
    "因太萌被开除", "什么不缺就是缺心眼", "想个破网名简直要人命└^o^┘", "www.yw11.com?起名网", "精神病院钻石会员", "菈鈎鋿铞㈠絔姩", "没沟硬挤伤身体", "闺女，看爹给你摇个娘来", "咕嘟咕嘟冒个泡o○", "有一种囚犯叫学生",
    "中国逗比代表", "奥特曼的蛋", "柠小萌?ōベ", "嘟嘟小嘴卖卖萌", "今晚太冷不宜私奔", "≧^ω^≦", "上帝在造我时打了个盹", "我在坟头调戏鬼", "心不動則不痛", "原来我只是个笑话",
    "不愛我⒐別來惹我", "女人的眼泪是钻石", "從未拥冇、談何矢佉", "我是吃货我自豪", "威尼斯迷路ミ", "没有毛的猫", "夺命剪刀手", "遛鸟。", "无技歌女", "没有魅力拽毛线、",
    "卖萌者//*杀无赦", "小時候缺钙、长大了缺爱", "你的谎言很像我妈的唠叨", "苏打水丶", "孟婆、来杯优乐美", "一朵诡异的花|▍The", "老天会爱笨小孩", "势力价", "雪堡", "帅霸",
    "幽殤", "‖埋葬°", "肆意", "初拥", "久腻°", "冥尘", "瑾色", "从筠", "蔠點", "如今",
    "荒年i", "冷瞳", "是朕", "羞射", "命硬", "雷啸", "狱冥", "执念", "谎伴", "孤客",
    "绛臣", "罢了", "欠抽", "北笙夏殇ら", "王子", "青魇", "风惠", "沐风", "灵瞳", "孤舟",
    "炼狱", "虐心", "*漠然つ", "冷曦ゝ", "鸢尾ぴ", "孤痞°", "毁忆″", "逐月", "烟瘾", "炙雪",
    "孤妄", "爷拽i", "冷月", "求败", "枳夏′", "吥怼", "乐符", "昔年。", "孤冷′", "凉尘",
    "初识", "幽魂"
  };

  private void Start()
  {
    // Needs a Text on this same object, or setting its text at the end throws.
    Text component = this.transform.GetComponent<Text>();
    // Range with int bounds excludes the upper one, so a list of 5 gives indices 0 to 4.
    int index = UnityEngine.Random.Range(0, this.names.Length);
    string str = this.names[index];
    // A random pick is drawn on every Start, but a stored name replaces it, so the name changes
    // only if the key is deleted.
    if (PlayerPrefs.HasKey("playerNameID"))
      str = PlayerPrefs.GetString("playerNameID", str);
    else
      PlayerPrefs.SetString("playerNameID", str);
    component.text = str;
  }
}
