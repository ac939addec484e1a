public class SkinClassify
{
    
    /// <summary>
    /// Max sits one past the last real type; keep it last when adding types.
    /// </summary>
    public enum SkinType {
        /// <summary>
        /// 皮肤类型, 无
        /// </summary>
        None = 0,
        /// <summary>
        /// 皮肤类型, 主题
        /// </summary>
        Theme = 1,
        /// <summary>
        /// 最大值，兼容用的
        /// </summary>
        Max = 2,
    }
}
