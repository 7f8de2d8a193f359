/*
 * Plain data record whose every property is a string mapped by Newtonsoft.Json to a JSON key of
 * exactly the same name, so identifiers, times and states arrive unparsed and unvalidated.
 */
namespace SymeRo
{
    public class Storagespace
    {
        /// <summary>
        /// The explicit JsonProperty names pin the wire keys, so renaming a C# property here does
        /// not change the JSON it reads or writes.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ID")]
        public string ID { get; set; }

        [Newtonsoft.Json.JsonProperty("FName")]
        public string FName { get; set; }

        [Newtonsoft.Json.JsonProperty("FType")]
        public string FType { get; set; }

        /// <summary>
        /// As with the other fields, a key absent from the JSON leaves this property null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ParentID")]
        public string ParentID { get; set; }

        [Newtonsoft.Json.JsonProperty("FileID")]
        public string FileID { get; set; }

        [Newtonsoft.Json.JsonProperty("ThumbURL")]
        public string ThumbURL { get; set; }

        [Newtonsoft.Json.JsonProperty("Source")]
        public string Source { get; set; }

        [Newtonsoft.Json.JsonProperty("State")]
        public string State { get; set; }

        [Newtonsoft.Json.JsonProperty("SchoolID")]
        public string SchoolID { get; set; }

        [Newtonsoft.Json.JsonProperty("CreateUser")]
        public string CreateUser { get; set; }

        /// <summary>
        /// Kept as raw text with no date format enforced, so callers must parse it themselves;
        /// ModifyTime is handled the same way.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("CreateTime")]
        public string CreateTime { get; set; }

        [Newtonsoft.Json.JsonProperty("ModifyUser")]
        public string ModifyUser { get; set; }

        [Newtonsoft.Json.JsonProperty("ModifyTime")]
        public string ModifyTime { get; set; }

        [Newtonsoft.Json.JsonProperty("Remark")]
        public string Remark { get; set; }

        [Newtonsoft.Json.JsonProperty("SubjectID")]
        public string SubjectID { get; set; }

        [Newtonsoft.Json.JsonProperty("GradeID")]
        public string GradeID { get; set; }

        /// <summary>
        /// 出版社ID
        /// </summary>
        [Newtonsoft.Json.JsonProperty("PressID")]
        public string PressID { get; set; }
    }
}
