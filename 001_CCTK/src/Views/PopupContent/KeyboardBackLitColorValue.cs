/*
 * Converts keyboard backlight color settings between a packed byte and per-color flags, and
 * converts a custom color between a packed int and red, green and blue bytes.
 * KeyboardBackLitColorVal has two encodings, chosen by isActive: an index from 0 to 5 naming one
 * color, or a bit mask in which several colors can be set and 0 means none. Setting
 * innerRepresentation decodes the value into the flags, and ToString turns the index or the flags
 * back into names.
 */
using System;

namespace CCTK.Views.PopupContent
{
  public class KeyboardBackLitColorVal  
  { 
     private bool _customcolor2; 
     public const string White="White";
     public const string Red="Red";
     public const string Green="Green";
     public const string Blue="Blue";
     public const string CustomColor1="CustomColor1";
     public const string CustomColor2="CustomColor2";
     public const string None="None";
     
     /// <summary>
     /// Starts at 255, so constructing with 255 never reaches the decode step and all flags stay
     /// false.
     /// </summary>
     private byte _innerRepresentation=255;
     
     public bool customcolor2
     {
      get { return _customcolor2; }
      set { if(_customcolor2!=value) { _customcolor2 = value; } }
     }
     
     private bool _customcolor1; 
     public bool customcolor1
     {

      get { return _customcolor1; } 
      set { if(_customcolor1!=value) { _customcolor1 = value; } }
     }
     
     private bool _blue;
     public bool blue
     {
      get { return _blue; }
      set { if(_blue!=value) { _blue = value; } }    
     }
     
     private bool _green;
     public bool green
     {
      get { return _green; }
      set { if(_green!=value) { _green = value; } } 
     }
     
     private bool _red;
     public bool red
     {
      get { return _red; }
      set { if(_red!=value) { _red = value; } } 
     }
     
      private bool _white; 
      public bool white
      {
      get { return _white; }
      set { if(_white!=value) { _white = value; } }
      }
      
      private bool _none; 
      public bool none
      {
      get { return _none; }
      set { if(_none!=value) { _none = value; } }
      }
      
      /// <summary>
      /// Selects the index encoding when true and the bit mask when false. Both constructors set it
      /// before innerRepresentation, so the decode uses the right mode.
      /// </summary>
      bool isForActiveColor;
      
      
      public byte innerRepresentation 
      {
      	get { return _innerRepresentation; }
         	// Decoding runs only when the value actually changes.
         	set { if (_innerRepresentation != value) { _innerRepresentation = value; intToColor();} } 
      }
      
      private void intToColor()
      {
       	
      	// Index mode: values 0 to 5 set exactly one flag (0 white, 1 red, 2 green, 3 blue, 4
      	// CustomColor1, 5 CustomColor2), and none is never set here.
      	if(isForActiveColor)
      	{
      	 if(innerRepresentation==0)
       	  white=true;
       	else
       	  white=false;
       	 if(innerRepresentation==1)
       	  red=true;
       	else
       	  red=false;
       	 if(innerRepresentation==2)
       	  green=true;
       	else
       	  green=false;
       	 if(innerRepresentation==3)
       	  blue=true;
       	else
       	  blue=false;
       	 if(innerRepresentation==4)
       	  customcolor1=true;
       	else
       	  customcolor1=false;
       	 if(innerRepresentation==5)
       	  customcolor2=true;
       	else
       	  customcolor2=false;
      	}
      	else
      	{
      	
      	// Mask mode: bit 0x01 is white, 0x02 red, 0x04 green, 0x08 blue, 0x10 CustomColor1 and
      	// 0x20 CustomColor2; for example, 0x0A sets red and blue.
      	if((innerRepresentation & 0x01)!=0)
       	  white=true;
       	else
       	  white=false;
       	 if((innerRepresentation & 0x02)!=0)
       	  red=true;
       	else
       	  red=false;
       	 if((innerRepresentation & 0x04)!=0)
       	  green=true;
       	else
       	  green=false;
       	 if((innerRepresentation & 0x08)!=0)
       	  blue=true;
       	else
       	  blue=false;
       	 if((innerRepresentation & 0x10)!=0)
       	  customcolor1=true;
       	else
       	  customcolor1=false;
       	 if((innerRepresentation & 0x20)!=0)
       	  customcolor2=true;
       	else
       	  customcolor2=false;
       	if(innerRepresentation==0)
       	 none=true;
       	else
       	 none=false;
      	
      	}
       	
      }
  	
     public KeyboardBackLitColorVal(bool c2,bool c1,bool b,bool g,bool r,bool w,bool n,bool isActive)
     {
      byte v=0;
      isForActiveColor=isActive;
      // In index mode, later checks overwrite earlier ones, so white has the highest priority.
      // With r and b both true the index is 1 (red); with no color set it is 0 (white).
      if(isForActiveColor)
      {
      if(c2)
      {
       v=5;
      }
      if(c1)
      {
       v=4;
      }
      if(b)
      {
       v=3;
      }
      if(g)
      {
       v=2;
      }
      if(r)
      {
       v=1;
      }
      if(w)
      {
       v=0;
      }
      }
      else
      {
       // Each color flag ORs in its own bit, so the mask is 0, which decodes to none, only when no
       // color flag is set.
       if(c2)
       {
        v|=0x20;
       }
      if(c1)
      {
       v|=0x10;
      }
      if(b)
      {
       v|=0x08;
      }
      if(g)
      {
       v|=0x04;
      }
      if(r)
      {
       v|=0x02;
      }
      if(w)
      {
       v|=0x01;
      }
      if(n)
      {
       v|=0x00;
      }
      }
      innerRepresentation=v;
     }
     
     public KeyboardBackLitColorVal(byte val,bool isActive)
     {
     	isForActiveColor=isActive;
      innerRepresentation=val;
     }
     
     
     public override string ToString()
    {
      string s            ="";
	   // The names are in index order, so the index picks its name directly; an index above 5
	   // throws IndexOutOfRangeException.
	   string[] activeList ={White,Red,Green,Blue,CustomColor1,CustomColor2};
	    	
      if(isForActiveColor)
     	{
     		s=activeList[innerRepresentation];
     	}
     	else
     	{
     		// Names are joined with commas in a fixed order (CustomColor1, CustomColor2, Blue,
     		// Green, Red, White) rather than in bit order, so 0x0A gives "Blue,Red".
     		if(customcolor1)
       	{
       	if(s!="")
         	s+=",CustomColor1";
       	else
         	s+=CustomColor1;
      	}
       	
     	if(customcolor2)
       	{
       	if(s!="")
         	s+=",CustomColor2";
       	else
         	s+=CustomColor2;
      	}
       	
       	if(blue)
       	{
       	if(s!="")
         	s+=",Blue";
       	else
         	s+=Blue;
        }
       	
       	if(green)
       	{
       	if(s!="")
         	s+=",Green";
       	else
         	s+=Green;
        }
       	
       	if(red)
       	{
       	if(s!="")
         	s+=",Red";
       	else
         	s+=Red;
        }
       	
       	if(white)
       	{
       	 if(s!="")
        	s+=",White";
       	else
         	s+=White;
       	}
       	
       	// none is set only when the value is 0, so None always appears alone.
       	if(none)
       	{
        	s+=None;
       	}
     	}   
       	
       	
     return s;
     }
     
}//end class


  public class KeyboardBackLitCustomColor 
  {
     private byte _red;
     public byte red
     {
      get { return _red; }
      set { if(_red!=value) { _red = value; } }
     }
     
      private byte _green;
     public byte green
     {
      get { return _green; }
      set { if(_green!=value) { _green = value; } }
     }
     
      private byte _blue;
     public byte blue
     {
      get { return _blue; }
      set { if(_blue!=value) { _blue = value; } } 
     }
     
     /// <summary>
     /// Packed as 0xRRGGBB.
     /// </summary>
     private int _innerRepresentation;
      
      public int innerRepresentation 
      {
      	get { return _innerRepresentation; }
         	set { if (_innerRepresentation != value) { _innerRepresentation = value; toRGB();} }  
      }
      
      private void toRGB()
      {
      	
       // Each channel is a shift followed by a byte cast, which keeps the low 8 bits: 16744448
       // (0xFF8000) gives 255, 128 and 0, and each channel is also written to the console.
       red=(byte)(innerRepresentation>>16);
       Console.WriteLine("RED: "+red.ToString());
       green=(byte)(innerRepresentation>>8);
       Console.WriteLine("GREEN: "+green.ToString());
       blue=(byte)(innerRepresentation);
       Console.WriteLine("BLUE: "+blue.ToString());
      }
      
     public override string ToString()
     {     	
     return red.ToString()+","+green.ToString()+","+blue.ToString();
     }
      
     
  
     public KeyboardBackLitCustomColor(int val)
     {	
      innerRepresentation=val;
     }
     
     public KeyboardBackLitCustomColor(int red,int green,int blue)
     {	
      // Channels are shifted into place and ORed without masking, so a value outside 0 to 255
      // spills into the neighbouring channel; for example, blue 256 adds 1 to green.
      int v=0;
      red <<= 16;
      v |= red;
      green <<= 8;
      v |= green;
      v |= blue;
      // When all channels are 0, v equals the default of 0, so toRGB is skipped and the channel
      // fields keep their default of 0.
      innerRepresentation = v;
     }
  
  }//end class
}//end namespace
