/*
 * Builds fragments of a quoted key:value text payload from JSON task lists: file-deletion entries
 * tagged FD1, a wallpaper entry tagged SWP, and an assembler that joins such fragments between a
 * /%@%/{ start marker and a closing brace. The two parsers read a JSON array through dynamic
 * member access and keep only items whose IncludeInOutput is exactly "true" or "True". The
 * assembler takes the produced fragments plus an optional leading key.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SellaVio
{
    public static partial class BarcodeHelper
    {
        /// <summary>
        /// Returns one fragment per included item, or an empty list when no item qualifies.
        /// </summary>
        private static List<string> GetDeleteFiles(string tempDeleteFiles)
        {
            dynamic dynamicDeleteResults = JsonConvert.DeserializeObject(tempDeleteFiles);

            List<string> deleteFileList = new List<string>();
            foreach (var deleteItem in dynamicDeleteResults)
            {
                string delPath = deleteItem.Path;
                string delFileName = deleteItem.FileName;
                string deleteAll = deleteItem.DeleteAll;
                string delIncludeInOutput = deleteItem.IncludeInOutput;
                if (delIncludeInOutput == "true" || delIncludeInOutput == "True")
                {
                    StringBuilder sb = new StringBuilder("\"FD1\":\"");//文件删除指令

                    // DeleteAll becomes 1 or 0 only for the four exact spellings; any other value
                    // is written through unchanged. Example: Path C:\tmp, FileName a.txt,
                    // DeleteAll True gives "FD1":"P:C:\tmp;N:a.txt;DA:1".
                    if (deleteAll == "true" || deleteAll == "True")
                    {
                        deleteAll = "1";
                    }
                    else if (deleteAll == "false" || deleteAll == "False")
                    {
                        deleteAll = "0";
                    }

                    sb.Append("P:" + delPath + ";N:" + delFileName + ";DA:" + deleteAll + "\"");
                    deleteFileList.Add(sb.ToString());
                }
            }
            return deleteFileList;
        }

        private static string GetSystemWallpaper(string downloads)
        {
            string wallpaper = "";
            dynamic dynamicDownloadResults = JsonConvert.DeserializeObject(downloads);

            List<string> downloadFileList = new List<string>();
            foreach (var downloadItem in dynamicDownloadResults)
            {
                string fileType = downloadItem.Type;
                string fileName = downloadItem.FileName;
                string filePath = downloadItem.Path;
                string fileURL = downloadItem.URL;
                string wallpaperFlag = downloadItem.Wallpaper;
                string downloadIncludeInOutput = downloadItem.IncludeInOutput;

                if (downloadIncludeInOutput == "true" || downloadIncludeInOutput == "True")
                {
                    // Only the first included item flagged as wallpaper is used, and the break
                    // stops the scan. The method returns an empty string when no item matches.
                    if (wallpaperFlag == "true" || wallpaperFlag == "True")
                    {
                        wallpaper = "\"SWP\":\"" + fileName + "\"";
                        break;
                    }
                }
            }
            return wallpaper;
        }


        #region 将二维码内容放到Json中
        /// <summary>
        /// Returns null rather than an empty pair of braces when nothing is added.
        /// </summary>
        private static string getOneDString(List<string> simpleTasks, string currentKey)
        {
            //本方法将所有的标签放到一个oneDString中，任务之间用逗号分隔
            if (string.IsNullOrEmpty(currentKey))
            {
                StringBuilder oneDString = new StringBuilder("/%@%/{");//开始符号

                foreach (string simpleContent in simpleTasks)
                {
                    // Empty fragments and the literal text "null" are skipped, so they add no
                    // stray commas.
                    if (simpleContent != "" && simpleContent != "null")
                    {
                        oneDString.Append(simpleContent + ",");
                    }
                }

                // If the text still equals the bare opening, no fragment was appended. Example:
                // ["\"A\":\"1\"", "", "\"B\":\"2\""] gives /%@%/{"A":"1","B":"2"}.
                if (oneDString.ToString() != "/%@%/{")
                {
                    oneDString.Remove(oneDString.Length - 1, 1); //去除掉末尾的逗号
                    oneDString.Append("}");//结束符号
                    return oneDString.ToString();
                }
                else
                {
                    return null;
                }
            }
            else
            {
                StringBuilder oneDString = new StringBuilder("/%@%/{");//开始符号
                // The key is written first and as given, with no quoting added.
                oneDString.Append(currentKey).Append(",");

                foreach (string simpleContent in simpleTasks)
                {
                    if (simpleContent != "" && simpleContent != "null")
                    {
                        oneDString.Append(simpleContent + ",");
                    }
                }

                // A key with no fragments after it still yields null.
                if (oneDString.ToString() != "/%@%/{" + currentKey + ",")
                {
                    oneDString.Remove(oneDString.Length - 1, 1); //去除掉末尾的逗号
                    oneDString.Append("}");//结束符号
                    return oneDString.ToString();
                }
                else
                {
                    return null;
                }
            }


        }
        #endregion
    }
}
