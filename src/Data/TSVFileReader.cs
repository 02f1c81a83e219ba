// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace Data
{
    public class TSVFileReader
    {
        public TSVFileReader(string text, bool hasHeader) { }
        public int NumRows { get; set; }
        public int NumColumns { get; set; }
        public int GetInt(int row, int column) { throw new System.NotImplementedException(); }
        public string GetString(int row, int column) { throw new System.NotImplementedException(); }
    }
}
