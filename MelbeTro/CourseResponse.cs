/*
 * Carries a response code and an image URL as public fields.
 */
using System.Xml.Serialization;

namespace MelbeTro
{
    /// <summary>
    /// 课程响应参数类
    /// </summary>
    public class CourseResponse
    {
        public string ResponseCode;
        public string imgurl;
       
    }
}
