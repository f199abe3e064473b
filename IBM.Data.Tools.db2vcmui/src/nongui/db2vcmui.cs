/*
 * Holds the OS390 build and run settings for a routine, writes them to an OS390OPTIONS XML
 * fragment and reads them back, and adds a Stopwatch-based timer and static string, XML, file and
 * SQL helpers. OS390Settings loads its defaults from user settings into static fields that every
 * instance shares, so a default read once also applies to later instances. Its run-time, compile
 * and bind setters replace blank input with fixed values. ToXML and SetUpWithInitialData use the
 * same element names, so a fragment written by one can be read by the other. PerformanceTimer must
 * be started, then stopped, before elapsed time is read.
 */
namespace IBM.Data.Tools.db2vcmui.nongui {
  using System;
  using System.Collections;
  using System.Runtime.InteropServices;
  using System.Windows.Forms;
  using System.Text;
  using System.IO;
  using System.Threading;
  using System.Xml;
  using System.Net;

  [GuidAttribute("FD204BFC-7A3D-4a3b-9B6E-9540D4D8E629")]
  public class OS390Settings {
    private string m_runTimeOptions;
    private string m_WLMEnvironment;
    private string m_externalUtility;
    private bool m_stayResident;
    private string m_buildUtility;
    private string m_buildOwner;
    private string m_preCompileOptions;
    private string m_compileOptions;
    private string m_preLinkOptions;
    private string m_linkOptions;
    private string m_bindOptions;

    //These are the fields that are non-configurable
    private string m_fixedRuneTimeOptions;
    private string m_fixedBindOptions;
    private string m_fixedCompileOptions;

    //The OS390 collection ID
    private string m_OS390ColID;

    /// <summary>
    /// Static, so it is shared by all instances; the constructor and the OS390BuildUtility setter
    /// overwrite it from user settings, and it stays null if no build utility is configured.
    /// </summary>
    private static String DEFAULT_BUILT_UTILITY = null;
    private static  String DEFAULT_PRECOMPILE_OPTIONS = "";
    private static  String DEFAULT_BIND_OPTIONS = "";
    /// <summary>
    /// Also static and shared; it is replaced by the user-setting WLM environment whenever an
    /// instance is built and that setting exists.
    /// </summary>
    private static String DEFAULT_WLM_ENV = "WLMENV1";
    private static bool DEFAULT_STAY_RESIDENT = false;

    private static String DEFAULT_FIXED_COMPILE_OPTIONS = ""; 
	
    /// <summary>
    /// Known build utility names, stored with each name as both key and value, so SortedList keeps
    /// them sorted and rejects duplicates on Add.
    /// </summary>
    SortedList m_utilityList;

    /// <summary>
    /// Values for the EXTERNAL_SECURITY setting; DB2 is the default through
    /// DEFAULT_EXTERNAL_UTILITY.
    /// </summary>
    public static string CTL_UTIL_USER = "USER";
    public static string CTL_UTIL_DEFINER = "DEFINER";
    public static string CTL_UTIL_DB2 = "DB2";

    static String DEFAULT_EXTERNAL_UTILITY = CTL_UTIL_DB2;

    public OS390Settings() {
      //Set the default build utility
      string buildUtility;
      // The user-setting defaults are read before the fields below copy them, so each new instance
      // picks up the current configured build utility.
      if (IBM.Data.Tools.db2vcxml.UserSettingsUtil.get390BuildUtility(out buildUtility)) {
        OS390Settings.DEFAULT_BUILT_UTILITY = buildUtility;
      }

      string wlmEnv;
      if (IBM.Data.Tools.db2vcxml.UserSettingsUtil.get390WLMEnv(out wlmEnv)) {
        OS390Settings.DEFAULT_WLM_ENV = wlmEnv;
      }

      m_buildUtility =  DEFAULT_BUILT_UTILITY;
      m_utilityList = new SortedList();
      // SortedList.Add throws on a null key, so the list starts empty when no default utility is
      // known.
      if (DEFAULT_BUILT_UTILITY != null) {
        m_utilityList.Add(DEFAULT_BUILT_UTILITY, DEFAULT_BUILT_UTILITY);
      }
      m_preCompileOptions = DEFAULT_PRECOMPILE_OPTIONS;
      m_bindOptions =DEFAULT_BIND_OPTIONS;

      //Get the environment
      m_WLMEnvironment = DEFAULT_WLM_ENV;
      m_stayResident = DEFAULT_STAY_RESIDENT;
      m_externalUtility = DEFAULT_EXTERNAL_UTILITY ;
      //Get the IP address
      IPAddress [] ips = utilities.Utilities.GetTheIPAddress(null);
      if (ips != null) {
        string str = ips[0].ToString();
      }

      // Passing null makes the setter substitute FixedRunTimeOptions. That field is still null at
      // this point, so the run-time options end up null.
      OS390RunTimeOptions = null;

      //Set the fixed compile options
      m_fixedRuneTimeOptions = null;
      m_fixedBindOptions = null;
      m_fixedCompileOptions = DEFAULT_FIXED_COMPILE_OPTIONS;

      m_compileOptions = DEFAULT_FIXED_COMPILE_OPTIONS;

      m_OS390ColID = null;
      m_bindOptions = DEFAULT_BIND_OPTIONS;
    }

    public string OS390ColID {
      get {
        return m_OS390ColID;
      }
      set {
        m_OS390ColID = value;
      }
    }

    public string FixedBindOptions {
      get {
        return m_fixedBindOptions;
      }
    }

    public string FixedCompileOptions {
      get {
        return m_fixedCompileOptions;
      }
    }

    public string FixedRunTimeOptions {
      get {
        return m_fixedRuneTimeOptions;
      }
    }

    /// <summary>
    /// The new instance's constructor first reloads the user-setting defaults, and each assignment
    /// below then overwrites them with this instance's values. Because blank values pass through
    /// the same setters, a blank compile option becomes the fixed compile value ("") in the copy.
    /// </summary>
    public OS390Settings Clone() {
      OS390Settings output = new OS390Settings();

      output.OS390RunTimeOptions = OS390RunTimeOptions;
      output.OS390WLMEnv = OS390WLMEnv;
      output.OS390ExternalUtility = OS390ExternalUtility;
      output.OS390StayResident = OS390StayResident ;
      output.OS390BuildOwner = OS390BuildOwner; 
      output.OS390PreCompileOptions = OS390PreCompileOptions; 
      output.OS390CompileOptions = OS390CompileOptions; 
      output.OS390PreLinkOptions = OS390PreLinkOptions; 
      output.OS390LinkOptions = OS390LinkOptions; 
      output.OS390BindOptions = OS390BindOptions; 
      output.OS390ColID = OS390ColID;
      // SortedList.Clone makes a shallow copy, so the copy's list can be changed without affecting
      // this instance. The string names themselves are shared.
      output.OS390BuildUtilityList = (SortedList) OS390BuildUtilityList.Clone();
      //Set the build utility last
      output.OS390BuildUtility = OS390BuildUtility;

      return output;
    }


    public string OS390RunTimeOptions {
      get {
        return m_runTimeOptions;
      }
      set {
        // Null, empty or whitespace-only input falls back to the fixed run-time options. Because
        // those are null, a value of "   " is stored as null.
        if (value == null || value.Trim() == "") {
          value = FixedRunTimeOptions;
        }

        m_runTimeOptions = value;
      }
    }

    public string OS390WLMEnv {
      get {
        return m_WLMEnvironment;
      }
      set {
        m_WLMEnvironment = value;
      }
      
    }

    public string OS390ExternalUtility {
      get {
        return m_externalUtility;
      }
      set {
        m_externalUtility = value;
      }
    }

    public bool OS390StayResident {
      get {
        return m_stayResident;
      }
      set {
        m_stayResident = value;
      }
    }

    public string OS390BuildUtility {
      get {
        return m_buildUtility;
      }
      set {
        string buildUtility;
        // Loads the default lazily if it is still unset, because an instance's setter may run
        // before any constructor has found a configured value.
        if (DEFAULT_BUILT_UTILITY == null && IBM.Data.Tools.db2vcxml.UserSettingsUtil.get390BuildUtility(out buildUtility)) {
          OS390Settings.DEFAULT_BUILT_UTILITY =  buildUtility;
        }

        // An empty or null selection falls back to the shared default, which may itself be null.
        // Unlike the option setters, a whitespace-only value is kept as it is.
        if (value == null || value == "") {
          value = DEFAULT_BUILT_UTILITY;
        }
        m_buildUtility = value;
      }
    }

    public SortedList OS390BuildUtilityList {
      get {
        return m_utilityList;
      }
      set {
        m_utilityList = value;
      }
    }

    public string OS390BuildOwner {
      get {
        return m_buildOwner;
      }
      set {
        m_buildOwner = value;
      }
    }

    public string OS390PreCompileOptions {
      get {
        return m_preCompileOptions;
      }
      set {
        m_preCompileOptions = value;
      }
    }

    public string OS390CompileOptions {
      get {
        return m_compileOptions;
      }
      set {
        // Blank input becomes FixedCompileOptions, which is "", so null is stored as an empty
        // string.
        if (value == null || value.Trim() == "") {
          value = FixedCompileOptions;
        }

        m_compileOptions = value;
      }
    }

    public string OS390PreLinkOptions {
      get {
        return m_preLinkOptions;
      }
      set {
        m_preLinkOptions = value;
      }
    }

    public string OS390LinkOptions {
      get {
        return m_linkOptions;
      }
      set {
        m_linkOptions = value;
      }
    }

    public string OS390BindOptions {
      get {
        return m_bindOptions;
      }
      set {
        // Blank input becomes FixedBindOptions, which is null, so an empty bind option is stored
        // as null.
        if (value == null || value.Trim() == "") { 
          value = FixedBindOptions ; 
        }

        m_bindOptions = value;
      }
    }

    /// <summary>
    /// Only the OS390OPTIONS element is written, with no XML declaration, so the result is a
    /// fragment that can be embedded or passed to SetUpWithInitialData.
    /// </summary>
    public string ToXML(bool format){
      StringBuilder builder = new StringBuilder();
      StringWriter writer = new StringWriter(builder);
      XmlTextWriter xmlWriter = new XmlTextWriter(writer);
      _toXML(xmlWriter, format);
      string retVal = builder.ToString() ;
      xmlWriter.Close();
      return retVal ;
    }

    /// <summary>
    /// Writes into the caller's writer without closing it, so the caller can surround the fragment
    /// with its own elements.
    /// </summary>
    public void ToXML(XmlTextWriter writer, bool format){
      _toXML(writer, format);
    }

    /// <summary>
    /// Setting format switches the shared writer to indented output, and that setting stays on the
    /// writer after this call.
    /// </summary>
    private void _toXML(XmlTextWriter writer, bool format) {
      if (format){
        writer.Formatting=System.Xml.Formatting.Indented;
      }

      writer.WriteStartElement("OS390OPTIONS");

      writer.WriteElementString("RUNTIMEOPTIONS", OS390RunTimeOptions);
      writer.WriteElementString("WLM_ENVIRONMENT",OS390WLMEnv);
      // XmlConvert writes "true" or "false", which is the form XmlConvert.ToBoolean accepts when
      // the value is read back.
      writer.WriteElementString("STAY_RESIDENT", XmlConvert.ToString(OS390StayResident));
      writer.WriteElementString("EXTERNAL_SECURITY",OS390ExternalUtility);
      writer.WriteElementString("BUILD_OWNER",OS390BuildOwner); 
      writer.WriteElementString("PRECOMPILE_OPTIONS",OS390PreCompileOptions); 
      writer.WriteElementString("COMPILE_OPTIONS",OS390CompileOptions); 
      writer.WriteElementString("PRELINK_OPTIONS",OS390PreLinkOptions); 
      writer.WriteElementString("LINK_OPTIONS",OS390LinkOptions); 
      writer.WriteElementString("BIND_OPTIONS",OS390BindOptions); 

      writer.WriteElementString("COLLECTION_ID", OS390ColID);
      // These element names must match the ones read in SetUpWithInitialData exactly, or a saved
      // fragment will not load.
      writer.WriteElementString("SELECTED_BUILT_UTILITY", OS390BuildUtility);
      writer.WriteStartElement("OS390BUILD_UTILITYLIST");
      // Only the keys are written, in sorted order, because each value is the same as its key.
      foreach (string str in m_utilityList.Keys) {
        writer.WriteElementString("BUILD_UTILITY_NAME", str);
      }
      writer.WriteEndElement();

      writer.WriteEndElement();
    }
    /// <summary>
    /// Every child element must exist: SelectSingleNode returns null for a missing one, and reading
    /// InnerText from it throws. The settings are filled in order, so a missing element leaves this
    /// instance partly updated.
    /// </summary>
    public void SetUpWithInitialData(XmlNode node) {
      OS390RunTimeOptions = node.SelectSingleNode("RUNTIMEOPTIONS").InnerText;
      OS390WLMEnv = node.SelectSingleNode("WLM_ENVIRONMENT").InnerText;
      OS390StayResident = XmlConvert.ToBoolean(node.SelectSingleNode("STAY_RESIDENT").InnerText);
      OS390ExternalUtility = node.SelectSingleNode("EXTERNAL_SECURITY").InnerText;
      OS390BuildOwner = node.SelectSingleNode("BUILD_OWNER").InnerText;
      OS390PreCompileOptions = node.SelectSingleNode("PRECOMPILE_OPTIONS").InnerText;
      OS390CompileOptions = node.SelectSingleNode("COMPILE_OPTIONS").InnerText;
      OS390PreLinkOptions = node.SelectSingleNode("PRELINK_OPTIONS").InnerText;
      OS390LinkOptions = node.SelectSingleNode("LINK_OPTIONS").InnerText;
      OS390BindOptions = node.SelectSingleNode("BIND_OPTIONS").InnerText;
      OS390ColID = node.SelectSingleNode("COLLECTION_ID").InnerText;
      // The selected utility is set before the list is rebuilt. This is safe because the setter
      // does not check the selection against the list.
      OS390BuildUtility = node.SelectSingleNode("SELECTED_BUILT_UTILITY").InnerText;
      // The list is cleared and refilled from the XML. A name that appears twice makes
      // SortedList.Add throw an ArgumentException.
      m_utilityList.Clear(); 
      // The descendant step matches BUILD_UTILITY_NAME at any depth under the list element, not
      // only its direct children.
      XmlNodeList nodeList = node.SelectNodes("OS390BUILD_UTILITYLIST//BUILD_UTILITY_NAME");
      string str;
      foreach (XmlNode nd in nodeList) {
        str = nd.InnerText;
        m_utilityList.Add(str, str);
      }
    }
  }

  [GuidAttribute("3CC2F46E-1D25-457a-96FE-122B6D39A2FE")]
  public class PerformanceTimer {
    /// <summary>
    /// Reads Stopwatch's high-resolution timestamp and always reports success, so callers keep the
    /// BOOL-style calling pattern.
    /// </summary>
    private static bool QueryPerformanceCounter(out ulong lpPerformanceCount) { lpPerformanceCount = (ulong)System.Diagnostics.Stopwatch.GetTimestamp(); return true; }

    private static bool QueryPerformanceFrequency(out ulong lpFrequency) { lpFrequency = (ulong)System.Diagnostics.Stopwatch.Frequency; return true; }

    private bool _started=false;
    private bool _stopped=false;
    private ulong _startTicks=0;
    private ulong _stopTicks=0;
    private ulong _frequency;

    // Constructor
    public PerformanceTimer() {
      _startTicks = 0;
      _stopTicks = 0;
      _started = false;
      _stopped = false;

      // The frequency is read once per timer and used by every later seconds conversion.
      if (!QueryPerformanceFrequency(out _frequency)) {
        throw new System.ComponentModel.Win32Exception();
      }
    }

    // Start the timer
    public void Start() {
      _stopTicks = 0;
      _stopped = false;
      _started = true;
      // Yields the rest of the time slice before sampling, so the start sample is taken as close
      // as possible to the timed work.
      Thread.Sleep(0);
      QueryPerformanceCounter(out _startTicks);
    }

    // Stop the timer
    public void Stop() {
      // The counter is sampled before the state checks so that the checks are not counted in the
      // measured interval. A failed check still overwrites _stopTicks.
      QueryPerformanceCounter(out _stopTicks);

      if (!_started) {
        throw new InvalidOperationException("The counter was not started");
      }

      if (_stopped) {
        throw new InvalidOperationException("The counter was already stopped");
      }

      _stopped = true;
    }

    /// <summary>
    /// Valid only between a Stop and the next Start. Start clears the stopped flag, so a restarted
    /// timer must be stopped again before it can be read.
    /// </summary>
    public ulong ElapsedTicks {
      get {
        if (!_started) {
          throw new InvalidOperationException("The counter was not started");
        }

        if (!_stopped) {
          throw new InvalidOperationException("The counter was not stopped");
        }

        return _stopTicks - _startTicks;
      }
    }

    public double ElapsedSeconds {
      get {
        // For example, 3,000,000 ticks at a frequency of 10,000,000 Hz gives 0.3 seconds.
        return ((double)ElapsedTicks/(double)Frequency);
      }
    }

    public ulong Frequency {
      get {
        return _frequency;
      }
    }

    public TimeSpan ElapsedTimeSpan {
      get {
        // The time is rounded to whole milliseconds: 0.3 seconds becomes 300 ms, and
        // Convert.ToInt32 rounds halves to the nearest even number.
        return new TimeSpan(0, 0, 0, 0, Convert.ToInt32(ElapsedSeconds * 1000));
      }
    }
  }
}

namespace IBM.Data.Tools.db2vcmui.nongui.utilities {
  using System;
  using System.Collections;
  using System.IO;
  using System.Net;
  using System.Runtime.InteropServices;
  using System.Text;
  using System.Windows.Forms;
  using System.Xml;

  [GuidAttribute("F1D1C489-F624-4b62-AFC4-5AC7DAEC2305")]
  public class Utilities {

    /// <summary>
    /// Uses the first argument as the host name when one is given, and otherwise looks up the local
    /// machine's own name.
    /// </summary>
    public static IPAddress[] GetTheIPAddress(String[] args) {
      string host = "";

      if(args == null || args.Length == 0) {
        host = Dns.GetHostName();
      }
      else {
        host = args[0];
      }

      IPHostEntry ipInfo = Dns.GetHostByName(host);
      IPAddress[] addressList = ipInfo.AddressList;

      return addressList;
    }

    /// <summary>
    /// Returns null for a null or blank file name, and also when reading fails after the error
    /// message has been shown.
    /// </summary>
    public static String ReadFromTheFile(String filename) {
      String output = null;
    
      if (filename == null || filename.Trim() == "") {
        return output;
      }
    
      StringBuilder builder = new StringBuilder();
      StringWriter strWriter = new StringWriter(builder);
    
      try {
        using (FileStream fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read))
        using (StreamReader reader = new StreamReader(fileStream)) {
          String line = null;
          // Each line is rewritten with WriteLine, so line endings become Environment.NewLine and
          // the result always ends with a newline if the file had any lines.
          while ((line = reader.ReadLine()) != null) {
            strWriter.WriteLine(line);
          }
        }
        output = builder.ToString();
      }
      catch (Exception e) {
        MessageBox.Show(e.Message, e.Message); 
      }
    
      return output;
    }

    /// <summary>
    /// FileMode.Create replaces any existing file. A blank file name skips writing, and the content
    /// is returned either way so the call can be chained.
    /// </summary>
    public static String WriteToTheFile(String fileName, String content) {
      if (fileName == null || fileName.Trim() == "") {
        return content ; 
      }
    
      try {
        FileStream fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write);
        StreamWriter writer = new StreamWriter(fileStream);
        writer.Write(content);
        writer.Close();
      }
      catch (Exception e) {
        throw e ; 
      }
    
      return content ; 
    }

    public static string TRACE_FILE_NAME = @"c:\DesignerTestTrace.txt" ; 

    public static String TraceWriter(String content) {
      return TraceWriter(TRACE_FILE_NAME, content) ; 
    }

    public static String TraceWriter(String fileName, String content) {
      if (fileName == null || fileName.Trim() == "") {
        return content ; 
      }
    
      try {
        // Appends to the file, creating it if needed. A CRLF is written before each entry, so the
        // first line of a new file is blank.
        FileStream fileStream = new FileStream(fileName, FileMode.Append, FileAccess.Write);
        StreamWriter writer = new StreamWriter(fileStream);
        writer.Write("\r\n" + content);
        writer.Close();
      }
      catch (Exception e) {
        throw e ; 
      }
    
      return content ; 
    }


    /// <summary>
    /// Returns null when the node, its attribute collection or the named attribute is missing, so
    /// callers cannot tell these three cases apart.
    /// </summary>
    public static String GetXmlAttribute(XmlDocument doc, String xpath, String attrName) {
      XmlNode nd = doc.SelectSingleNode(xpath) ; 
      if (nd == null) {
        return null ; 
      }
    
      XmlAttributeCollection propertyNameAttrs = nd.Attributes ; 
      if (propertyNameAttrs == null) {
        return null ; 
      }
    
      XmlAttribute node = (XmlAttribute)propertyNameAttrs.GetNamedItem(attrName);
      
      if (node == null) {
        return null ;  
      }
    
      return node.Value ; 
    }

    public static String GetXmlAttribute(XmlNode nd, String xpath, String attrName) {
      XmlNode subNode = nd.SelectSingleNode(xpath) ; 
      if (subNode == null) {
        return null ; 
      }
    
      XmlAttributeCollection propertyNameAttrs = subNode.Attributes ; 
      if (propertyNameAttrs == null) {
        return null ; 
      }
    
      XmlAttribute node = (XmlAttribute)propertyNameAttrs.GetNamedItem(attrName);
      
      if (node == null) {
        return null ;  
      }
    
      return node.Value ; 
    }

    /// <summary>
    /// Updates the attribute if it exists, and otherwise creates it through the owning document. If
    /// the xpath finds no node, nothing is written.
    /// </summary>
    public static void SetXmlAttribute(XmlNode nd, String xpath, String attrName, String attrValue) {
    
      XmlNode subNode = nd.SelectSingleNode(xpath) ; 
    
      if (subNode == null) {
        return ; 
      }
    
      XmlAttributeCollection propertyNameAttrs = subNode.Attributes ; 
      if (propertyNameAttrs == null) {
        return ; 
      }
    
      XmlAttribute node = (XmlAttribute)propertyNameAttrs.GetNamedItem(attrName) ; 
      
      if (node == null) {
        XmlAttribute newNode = subNode.OwnerDocument.CreateAttribute(attrName) ; 
        newNode.Value = attrValue ; 
        subNode.Attributes.Append(newNode) ; 
        return ; 
      }
      else {
        node.Value = attrValue ; 
      }
    }
    
    public static String SpecialUpperCase(String inputString, char quotedString) {
      return inputString ; 
    }

    /// <summary>
    /// Returns the text "0" when the child element is missing or empty. Any other text is returned
    /// unchanged and is not parsed as a number.
    /// </summary>
    public static String GetChildNodeToInt(XmlNode node, String childNodeName) {
      String output = GetChildNodeToString(node, childNodeName) ; 
    
      if (output == null) {
        return "0" ; 
      }
      return output ; 
    }

    /// <summary>
    /// Returns null both when the child element is missing and when its text is empty.
    /// </summary>
    public static String GetChildNodeToString(XmlNode node, String childNodeName) {
      String output = null ; 
      XmlNode subNode = node.SelectSingleNode(childNodeName) ; 
      if (subNode != null) {
        output = subNode.InnerText ; 
        if (output == null || output.Length == 0) {
          output = null ; 
        }
      }
      return output ; 
    }

    /// <summary>
    /// Characters that end a parameter marker name. '.', '_' and ':' are not in the list, so a name
    /// such as :a.b is read as the single token "a.b".
    /// </summary>
    private static  char[] DELIMITERS = {'\r', '\n', ' ', ',', '>', '<', '!', '=', '@', '#', '$', '%', '^', '&', '(', ')','-', '+', '*', '?', '|', '\\', '/', '[', ']', ';' } ;
    /// <summary>
    /// Each keyword has a space on both sides, so it matches only when plain spaces surround it.
    /// </summary>
    public static String[] SELECT_STRIPPED_OUT_TOKENS = {
      " WHERE ",
      " GROUP ",
      " HAVING ",
      " ORDER "} ; 

    /// <summary>
    /// Returns a sorted map from each distinct parameter name to sqlID. For "SELECT * FROM T WHERE
    /// A = :p1 AND B = :p2" the keys are "p1" and "p2". A name that appears more than once is
    /// stored only once.
    /// </summary>
    public static SortedList GetTheSQLParameters(String sql, String sqlID) {
      if (sql == null || sql == "") {
        return null ; 
      }
      //The basic idea here is that everything after the ":" until the first delimiter should be a parameter marker
      String token = null; 
      SortedList returnedList =  new SortedList();
      int curPos = 0 ; 
      int location = sql.IndexOf(":");
      while (location != -1) {
        int nextDelimPos = sql.IndexOfAny(DELIMITERS, location + 1);
        // When no delimiter follows, the marker runs to the end of the string; setting curPos to
        // the length then ends the loop after this token.
        if (nextDelimPos == -1) {
          token = sql.Substring(location + 1) ; 
          curPos = sql.Length ;  
        }
        else {
          // Here curPos holds the length of the name. For ":p1 " with the colon at position 20,
          // the delimiter is at 23, so the length is 2 and the token is "p1".
          curPos = nextDelimPos - location - 1;
          token = sql.Substring(location + 1, curPos).Trim() ; 
        }

        if (!returnedList.Contains(token.Trim())) {
          returnedList.Add(token.Trim(), sqlID) ; 
        }
        curPos++; 
        if (curPos > sql.Length || nextDelimPos + 1 > sql.Length) {
          break;
        }
        else {
          // Searching resumes after the delimiter, so a colon inside an earlier token's span is
          // not looked at again.
          location = sql.IndexOf(":", nextDelimPos + 1);
        }
      }
      return returnedList ; 
    }

    /// <summary>
    /// Wraps a name in double quotes and doubles any quotes inside it. For example, ab"c becomes
    /// "ab""c", and a name that already starts with a quote is returned unchanged.
    /// </summary>
    public static String getQuotedNameForObject(String objectName)
    {
      if (objectName == null)
      {
         return null;
      }
      if (objectName.StartsWith("\""))
      {
        return objectName ; 
      }

      String [] parts = objectName.Split(new Char[] {'\"'});
      String desiredOutput = null;
      //Need to have a processin step to double up all "" if the object name contains quotes
      if (parts.Length > 1)
      {
        bool firstTime = true; 
        foreach (String part in parts)
        {
          if (firstTime)
          {
            desiredOutput = part;
            firstTime = false; 
          }
          else
          {
            desiredOutput += part;
          }
          desiredOutput += '"';
          desiredOutput += '"';
        }
        //GetRidOf the last two " since we had an extra delimiter at the end of the original objectname translation
        desiredOutput = desiredOutput.Substring(0, desiredOutput.Length - 2);
      }else{
        desiredOutput = objectName;
      }
      objectName = "\"" + desiredOutput + "\"";

      return objectName;
    }

    public static String SelectAFileDlg(String filter, String title, System.Windows.Forms.IWin32Window ctrl) {
      OpenFileDialog fileDlg = new OpenFileDialog();
      fileDlg.Title = title;      
      fileDlg.Filter = filter ; 
      fileDlg.ShowDialog(ctrl);
      return fileDlg.FileName;      
    }
    
    /// <summary>
    /// Trims the input. A name wrapped in quotes keeps its case, and any other name is uppercased,
    /// so " abc " becomes "ABC".
    /// </summary>
    public static String SpecialUppercaseHandling(String str) {
      if (str == null) {
        return null ; 
      }
      str = str.Trim() ; 
      if (str.StartsWith("\"") && str.EndsWith("\"")) {
        return str; 
      }
      else {
        return str.ToUpper() ; 
      }
    }

    /// <summary>
    /// Keeps the original order and drops each string that equals any filter entry. Two blank
    /// strings count as equal. A null array argument gives null.
    /// </summary>
    public static String[] FilterAndGetRidOfSpecialString(String[] str, String[] filter) {
      if (filter == null || str == null) {
        return null ; 
      }
      //We'll use an ArrayList for resizing
      ArrayList list = new ArrayList();
      foreach (String s in str) {
        bool skipString = false ; 
        foreach (String fs in filter) {
          if (fs == null && s == null) {
            skipString = true ;
            break ; 
          }
          else if((fs.Trim().Length == 0 && s.Trim().Length == 0) || fs.Equals(s)) {
            skipString = true; 
            break ; 
          }
        } 
        if (!skipString) {
          list.Add(s) ; 
        }
      }
      return (String [])list.ToArray(typeof(String)) ; 
    }

    /// <summary>
    /// When a filter is given, matching entries are removed from both arrays before comparing.
    /// Elements are then compared in order, and two null arrays count as unequal.
    /// </summary>
    public static bool StringArrayEquals(String [] str1, String [] str2, String [] filter) {
      if (filter != null) {
        str1 = FilterAndGetRidOfSpecialString(str1, filter) ; 
        str2 = FilterAndGetRidOfSpecialString(str2, filter) ; 
      }
      if (str1 == null || str2 == null ) {
        return false ;
      }
      if (str1.Length != str2.Length) {
        return false ; 
      }
      for (int i = 0 ; i < str1.Length; i++) {
        if (!str1[i].Equals(str2[i])){
          return false ; 
        }
      }
      return true ; 
    }

    public static DB2CodeGenManager GetTheCodeGenManagerInstance(){
      Object addinObj = AddinHelper.GetAddinObject() ;
      if (addinObj == null) {
        return null ; 
      }
      // Reads the add-in's CodegenManager property through reflection. The cast throws if the
      // property holds a different type.
      DB2CodeGenManager genManager = (DB2CodeGenManager)addinObj.GetType().InvokeMember("CodegenManager", System.Reflection.BindingFlags.GetProperty, null, addinObj, null) ; 
      return genManager ;  
    }

    public static IBMVSCodeBridge GetTheVSCodeGenBridgeInstance(){
      DB2CodeGenManager manager = GetTheCodeGenManagerInstance()  ;
      if (manager != null) {
        return IBMVSCodeBridge.GetInstance(manager.ApplicationObject) ; 
      }
      return null;  
    }

    /// <summary>
    /// Removes every occurrence of c. Null or blank input is returned as given, and if every
    /// character is removed the result is null rather than "", because output starts as null.
    /// </summary>
    public static String TakeOutTheChar(String str, Char c) {
      if (str == null || str.Trim().Length == 0) {
        return str ;
      }
      String output = null; 
      foreach (Char aChar in str) {
        if (aChar != c) {
          output += aChar.ToString() ; 
        }
      }

      return output ; 
    }
    /// <summary>
    /// Finds tokenID case-insensitively, then takes the value after the next '=' up to ';'. For
    /// "Database=SAMPLE;Password=x", the key "database" gives "SAMPLE".
    /// </summary>
    private static String getTheConStringToken(String conString, string tokenID) {
      if (conString == null || conString.Trim().Length == 0 ||
        tokenID == null ) {
        return null ; 
      }
      conString = conString.Trim() ; 
      int pos = conString.ToUpper().IndexOf(tokenID.ToUpper());
      if (pos == -1) {
        return null ; 
      }
      int equalSignPos = conString.ToUpper().IndexOf("=", pos);

      pos = conString.IndexOf(";", equalSignPos); 
      // When no ';' follows, the value is the first run of non-space characters after '=' and any
      // leading spaces, so "password= x y" gives "x".
      if (pos == -1) {
        String tmpStr = conString.Substring(equalSignPos + 1) ; 
        pos = equalSignPos + 1 ; 
        int skippedPos = 0 ; 
        foreach (Char aChar in tmpStr) {
          if (aChar != ' ') {
            break ; 
          }
          else {
            skippedPos++ ; 
            pos++ ; 
          }
        }
        for (int i = skippedPos ; i < tmpStr.Length; i ++) {
          if (tmpStr[i] == ' ') {
            break ;
          }
          else {
            pos++ ; 
          }
        }
      }
      String token = conString.Substring(equalSignPos + 1, pos - equalSignPos - 1) ; 
      token = token.Trim() ; 
      return token ; 
    }
    /// <summary>
    /// Each key is matched as the first case-insensitive occurrence of its text. A missing key
    /// gives null for that output.
    /// </summary>
    public static void ParseTheConnectionString(String conString, out String dbAlias, out String userID, out String userPassword) {
      dbAlias = getTheConStringToken(conString, "database"); 
      userID = getTheConStringToken(conString, "user Id");
      userPassword = getTheConStringToken(conString, "password"); }
    
    /// <summary>
    /// Cuts the statement at the first clause keyword found, checking WHERE, GROUP, HAVING and
    /// ORDER in that order. "SELECT A FROM T WHERE X=1 ORDER BY A" becomes "SELECT A FROM T".
    /// </summary>
    public static String StripOutTheExtraStuffAfterSQLFromTable(String sql) {
      for (int i = 0 ; i < SELECT_STRIPPED_OUT_TOKENS.Length; i++) {
         sql = _stripOutTheToken(sql, SELECT_STRIPPED_OUT_TOKENS[i]) ; 
      }
      return sql ; 
    }

    public static String _stripOutTheToken(String sql, String token) {
      // The search is case-insensitive because the statement is uppercased and the keywords are
      // already uppercase. The text that is kept is not uppercased.
      int pos = sql.ToUpper().IndexOf(token) ; 
      if (pos != -1) {
        sql = sql.Substring(0, pos) ; 
      }  
      return sql ; 
    }
  }
}
