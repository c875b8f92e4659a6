/*
 * Rebuilds the slide set from a saved text file. OnClick picks a .txt file under
 * StreamingAssets/Memories and turns its path into a palace name. OutputRoutine clears all
 * picblocks, reads the file line by line into image slides and waypoint balls attached to the
 * latest slide, pads to three slides and shows the first. LoadPreset runs the same routine on a
 * preset file. presetLoader parses an equivalent format from one '#'-separated string. It loads
 * images as Resources materials instead of from folders.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using SFB;

public class LoadstateOnClick : OnClicker
{
    public GameObject myBallPrefab;
    public LoadstateOnClick realLoadState;
    public bool init = false;
    override public void OnClick()
    {
        // BetterStreamingAssets is initialized only on the first click of this component.
        if(!init)
        {
            init = true;
            BetterStreamingAssets.Initialize();
        }
        
        // Single selection of .txt files, starting in the Memories folder.
        var paths = StandaloneFileBrowser.OpenFilePanel("Loading...", Application.streamingAssetsPath + "/Memories/", "txt", false);

        if (paths.Length > 0)
        {
            
            print("file name loaded is " + paths[0]);
            print("compared to new  is " + new System.Uri(paths[0]).AbsoluteUri);
            string memoriesUrl = new System.Uri(Application.streamingAssetsPath + "/Memories/").AbsoluteUri;
            
            // Both paths are turned into URIs so they escape the same way; stripping the Memories
            // prefix leaves the path relative to it. A file at Memories/Trip/Home.txt gives
            // "Trip/Home.txt".
            string palaceName =new System.Uri(paths[0]).AbsoluteUri.Replace(memoriesUrl, "");
            
            // Drops the last four characters, the ".txt" extension: "Trip/Home.txt" becomes
            // "Trip/Home".
            palaceName = palaceName.Substring(0, palaceName.Length-4);

            Debug.Log("replaced is " + palaceName);
            // The coroutine runs on realLoadState when one is assigned, so its lifetime follows
            // that component rather than this one.
            if(realLoadState != null)
            {
                realLoadState.StartCoroutine(OutputRoutine(palaceName, false));
            }
            else
            {
                StartCoroutine(OutputRoutine(palaceName, false));
            }
           
           
        }

    }
    public IEnumerator OutputRoutine(string palaceName, bool isPreset)
    {
        Debug.LogWarning("preloading a palace" + (isPreset?" (PRESET)":"") + ": " + palaceName);


        string url = Application.streamingAssetsPath;
        
        if(isPreset)
        {
            // Cuts the trailing 15 characters, the length of "StreamingAssets", and re-appends
            // that folder followed by Presets and the file name.
            url = url.Substring(0, url.Length-15) + "StreamingAssets/Presets/" + palaceName + ".txt";
        
        }
        else
        {
            url = url + ("/Memories/" + palaceName + ".txt");
        }
        
        // Undoes the %20 escaping that the palace name picked up from AbsoluteUri, so File.Exists
        // sees real spaces.
        url = url.Replace("%20", " ");
        
        string path = Application.streamingAssetsPath;
            // path is only printed below; reading uses url.
            path = path.Substring(0, path.Length-15) + "Resources/Presets";
        
        
        print(" url started as  " + url + " and is now path " + path);

        // A missing file ends the routine before anything is deleted.
        if(!File.Exists(url))
        {
            print(" But that url doesn't exist, so we give up here " + path);
            yield break;
        }

        //turn off all folders if using this
        while(CameraTrack.me.myPicBlocks.Count > 0)
        {
            // The loop ends only once each DeletePicBlock call removes the block from myPicBlocks.
            CameraTrack.me.DeletePicBlock(0, false);
        }

        print("starting loader");
        string line;
        StreamReader theReader = File.OpenText(url);
        print("loaded sucessfully! yay");
        
        CameraTrack.me.theaterMode = false;

        line = theReader.ReadLine();
       
        // picPos indexes the slide most recently read; it starts at -1 so the first image line
        // yields slide 0.
        int picPos = -1;
        int waypointPos = 0;

        // While there's lines left in the text file, do this:
        while(line != null)
        {
            print(line);
            
            // A waypoint record is the marker, three float lines for x, y and z, then text lines
            // until a ":Waypoint:" or ":EndWaypoint:" line or end of file.
            if(line.StartsWith(":Waypoint:"))
            {
                print("preloading waypoint #" + waypointPos);
                float x = float.Parse(theReader.ReadLine());
                float y = float.Parse(theReader.ReadLine());
                float z = float.Parse(theReader.ReadLine());
                
                string myText = theReader.ReadLine();

                print("Loading waypoint #" + waypointPos + " at " + x + " " + y + " " + z + " with name " + myText);

                line = theReader.ReadLine();
                
                //  we add more text to this waypoint until we find the next :waypoint starter
                while(line != null && line != ":Waypoint:" && line != ":EndWaypoint:")
                {
                    // Multi-line text is rejoined with CRLF.
                    myText = myText + ("\r\n" + line);
                    line = theReader.ReadLine();
                }

                //if its the end of this waypoint, we just finish off this setup and then move on cause we read the endwaypoint,
                if(line == ":EndWaypoint:")
                {
                    // An end marker is consumed here. A ":Waypoint:" marker stays in line, so the
                    // next outer pass starts the next waypoint from it.
                    line = theReader.ReadLine();
                }

                //  if at any point, we started writing a new waypoint, we need to keep this going so that next runs it can read waypoint text

                GameObject tempBall = Instantiate(myBallPrefab, new Vector3(x, y, z), Quaternion.identity);
                tempBall.name = ("Wayball " + waypointPos);
                // Moveto is switched off so the ball stays at its saved coordinates.
                tempBall.GetComponent<Moveto>().enabled = false;
                tempBall.GetComponent<EditWaypointOnClick>().myText = myText;
                tempBall.GetComponent<EditWaypointOnClick>().myPos = new Vector3(x, y, z);


                // The ball belongs to the last image read, myPicBlocks[picPos].
                CameraTrack.me.myPicBlocks[picPos].GetComponent<Picblocker>().myBalls.Add(tempBall);
                waypointPos++;

            }
            else
            {
               print("Loading picblock #" + picPos + " which is " + line + " in the " + getNonLastName(palaceName) + " folder");
                // Any other line is an image name, followed by an expand count line and a rotate
                // count line. getNonLastName turns "Trip/Home" into folder "Trip".
                CameraTrack.me.MakeNewPicBlock(getNonLastName(palaceName), line, isPreset);
                
                
                print("expandin up picblock #" + picPos);
                // picPos has not yet been incremented, so picPos + 1 is the slide just made after
                // the list was emptied.
                CameraTrack.me.myPicBlocks[picPos + 1].GetComponent<Picblocker>().Expand(int.Parse(theReader.ReadLine()));

                print("rotatin setup up picblock #" + picPos);
                CameraTrack.me.myPicBlocks[picPos + 1].GetComponent<Picblocker>().Rotate(int.Parse(theReader.ReadLine()));

                picPos++;

                line = theReader.ReadLine();
            }
        }

        theReader.Close();
        
        // Pads with blank slides until there are at least three.
        while(CameraTrack.me.myPicBlocks.Count < 3)
        {
            CameraTrack.me.MakeNewPicBlock("", "", false);
        }

        
        // Every slide but the first has its balls hidden, so only the first image's waypoints
        // show.
        bool isProbablyFirst = true;
        foreach (GameObject oldPicBlock in CameraTrack.me.myPicBlocks)
        {
            if(isProbablyFirst)
            {
                isProbablyFirst = false;
            }
            else
            {
                 oldPicBlock.GetComponent<Picblocker>().HideBalls();
            }
        }
        
        CameraTrack.me.currentPos = 0;
        // Same forward (2) then backward (0) step the move buttons use, starting from position 0.
        CameraTrack.me.nextPicture(2);
        CameraTrack.me.nextPicture(0);

        WWW www = new WWW(url);
        yield return www;
    
    }

    /// <summary>
    /// Returns everything before the last '/'. Reversing makes the last slash the first:
    /// "Trip/Home" reverses to "emoH/pirT", the slash is at 4, "pirT" reverses to "Trip". A name
    /// without a slash gives "".
    /// </summary>
    public string getNonLastName(string fullName)
    {
        char[] charArray = fullName.ToCharArray();
        Array.Reverse(charArray);
        string reversed =  new string(charArray);

        int lastSlash = reversed.IndexOf('/');
        
        char[] folderChars = (lastSlash < 0 ? "" : reversed.Substring(lastSlash + 1)).ToCharArray();
        Array.Reverse(folderChars);
        string folderName =  new string(folderChars);
        
        return folderName;
    }

    public void LoadPreset(string toLoad)
    {
        Debug.LogWarning("Loading preset named " + toLoad);
        // Presets go through the file-based OutputRoutine with isPreset true, not through
        // presetLoader.
        StartCoroutine(OutputRoutine(toLoad, true));
    }
    public IEnumerator presetLoader(string toLoad)
    {

        //turn off all folders if using this
        while(CameraTrack.me.myPicBlocks.Count > 0)
        {
            CameraTrack.me.DeletePicBlock(0, false);
        }

        CameraTrack.me.theaterMode = false;

        // Tokens follow the file grammar with '#' in place of line breaks, e.g.
        // "Img#1#0#:Waypoint:#1#2#3#hi#:EndWaypoint:".
        string[] allScripts = toLoad.Split('#');

        for(int i = 1; i < allScripts.Length; i++)
        {
            Debug.Log("I" + i + ": " + allScripts[i]);
        }

        print("split text format is " + allScripts[0] + " length " + allScripts.Length);
        int picPos = -1;
        int waypointPos = 0;

        int j = 0;

        
        // While there's lines left in the text file, do this:
        while(j < allScripts.Length)
        {
            print("starting new line: " + allScripts[j]);
            // Unlike the file reader, the marker must match the token exactly.
            if(allScripts[j] == ":Waypoint:")
            {
                print("preloading waypoint #" + waypointPos);
                float x = float.Parse(allScripts[++j]);
                float y = float.Parse(allScripts[++j]);
                float z = float.Parse(allScripts[++j]);
                
                string myText = allScripts[++j];

                print("Loading waypoint #" + waypointPos + " at " + x + " " + y + " " + z + " with name " + myText);

                // Each read bounds-checks j, so running off the end yields null and stops the text
                // loop.
                string line = ++j < allScripts.Length ? allScripts[j] : null;
                
                //  we add more text to this waypoint until we find the next :waypoint starter
                while(line != null && line != ":Waypoint:" && line != ":EndWaypoint:")
                {
                    myText = myText + ("\r\n" + line);
                    line = ++j < allScripts.Length ? allScripts[j] : null;
                }

                //  a new :waypoint starter is left for the next run to read
                if(line == ":Waypoint:")
                {
                    // Steps back one so the j++ at the loop bottom lands on the ":Waypoint:"
                    // token. An ":EndWaypoint:" token is skipped by that same j++.
                    j--;
                }

                print("we gots the waypoint ball text which is: " + myText);

                GameObject tempBall = Instantiate(myBallPrefab, new Vector3(x, y, z), Quaternion.identity);
                tempBall.name = ("Wayball " + waypointPos);
                tempBall.GetComponent<Moveto>().enabled = false;
                tempBall.GetComponent<EditWaypointOnClick>().myText = myText;
                tempBall.GetComponent<EditWaypointOnClick>().myPos = new Vector3(x, y, z);

               print("Loaded wayball, adding it,,,");
                
                CameraTrack.me.myPicBlocks[picPos].GetComponent<Picblocker>().myBalls.Add(tempBall);
                waypointPos++;

            }
            else
            {
                // Here picPos advances before the block is made, so the new slide is
                // myPicBlocks[picPos].
                picPos = picPos + 1;

                Debug.Log("Loading picblock #" + picPos + " which looks like " + allScripts[j]);

                //bundlers dont support loading materials bc they dont know their path at runtime, which is lame
                
                Material newMaterial = (Material)Resources.Load("Materials/PictureMaterials/" + allScripts[j], typeof(Material));

                // Both branches call MakeNewPicBlock; a failed lookup passes a null material.
                if(newMaterial)
                {
                    print("found material "+ newMaterial+ " successfully!");
                    CameraTrack.me.MakeNewPicBlock(newMaterial);
                }
                else
                {
                    Debug.Log( "couldnt find material Materials/PictureMaterials/" + allScripts[j] + " unsuccessfully!");
                    CameraTrack.me.MakeNewPicBlock(newMaterial);
                }

                print("expandin up picblock #" + picPos + " this many times " + allScripts[j+1] + " before " + allScripts[j] );
                // The expand and rotate counts are the next two tokens; pre-incrementing j
                // consumes them.
                CameraTrack.me.myPicBlocks[picPos].GetComponent<Picblocker>().Expand(int.Parse(allScripts[++j]));

                print("rotatin setup up picblock #" + picPos + " this many times " + allScripts[j+1]);
                CameraTrack.me.myPicBlocks[picPos].GetComponent<Picblocker>().Rotate(int.Parse(allScripts[++j]));
            }

            j++;
        }
        
        bool isProbablyFirst = true;
        foreach (GameObject oldPicBlock in CameraTrack.me.myPicBlocks)
        {
            if(isProbablyFirst)
            {
                isProbablyFirst = false;
            }
            else
            {
                oldPicBlock.GetComponent<Picblocker>().HideBalls();
            }
        }

        CameraTrack.me.currentPos = 0;
        CameraTrack.me.nextPicture(2);
        CameraTrack.me.nextPicture(0);

        yield return null;
    
    }

    
}
