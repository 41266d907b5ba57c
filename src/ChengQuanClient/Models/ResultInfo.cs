namespace ChengQuanClient.Models
{
    public class ResultInfo<T>
    {
        /// <summary>
        /// 状态码
        /// </summary>
        public int Code { get; set; }

        /// <summary>
        /// 具体失败信息，成功时返回success
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// 业务数据
        /// </summary>
        public T Data { get; set; }
    }
}
