// Stand-in for xkas, the SNES assembler that SNEStuff's ASM panel runs as "xkas patch.asm rom.smc".
// It is not xkas: it assembles only org, db, incsrc and incbin (LoROM addresses) into the ROM in place,
// prints one line for each line it cannot assemble, and then leaves the ROM unchanged.
using System;
using System.Collections.Generic;
using System.IO;

namespace xkas
{
    static class Program
    {
        static byte[] ROM;
        static int Header;
        static int Offset;
        static int Errors;

        static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.WriteLine("usage: xkas <file.asm> <rom>");
                return 1;
            }
            ROM = File.ReadAllBytes(args[1]);
            Header = ROM.Length % 0x8000 == 0x200 ? 0x200 : 0;
            Offset = Header;
            Assemble(args[0]);
            if (Errors > 0)
                return 1;
            File.WriteAllBytes(args[1], ROM);
            return 0;
        }

        static void Assemble(string FileName)
        {
            if (!File.Exists(FileName))
            {
                Console.WriteLine("error: " + FileName + ": file not found");
                Errors++;
                return;
            }
            string[] Lines = File.ReadAllLines(FileName);
            for (int i = 0; i < Lines.Length; i++)
            {
                string Line = Lines[i];
                int CommentIndex = Line.IndexOf(';');
                if (CommentIndex != -1)
                    Line = Line.Substring(0, CommentIndex);
                Line = Line.Trim();
                if (Line.Length == 0)
                    continue;
                int Space = Line.IndexOfAny(new[] { ' ', '\t' });
                string Cmd = Space == -1 ? Line.ToLower() : Line.Substring(0, Space).ToLower();
                string Arg = Space == -1 ? "" : Line.Substring(Space + 1).Trim();
                if (!AssembleLine(Cmd, Arg))
                {
                    Console.WriteLine("error: " + FileName + ": line " + (i + 1) + ": " + Lines[i].Trim());
                    Errors++;
                }
            }
        }

        static bool AssembleLine(string Cmd, string Arg)
        {
            int Value;
            switch (Cmd)
            {
                case "org":
                    if (!ParseHex(Arg, 0xFFFFFF, out Value))
                        return false;
                    Offset = ((Value & 0x7F0000) >> 1) + (Value & 0x7FFF) + Header;
                    return true;
                case "db":
                    List<byte> Bytes = new List<byte>();
                    foreach (string Item in Arg.Split(','))
                    {
                        if (!ParseHex(Item.Trim(), 0xFF, out Value))
                            return false;
                        Bytes.Add((byte)Value);
                    }
                    Write(Bytes.ToArray());
                    return true;
                case "incsrc":
                    if (Arg.Length == 0)
                        return false;
                    Assemble(Arg);
                    return true;
                case "incbin":
                    if (!File.Exists(Arg))
                        return false;
                    Write(File.ReadAllBytes(Arg));
                    return true;
                // Every other line, including any 65816 instruction such as lda, is rejected in
                // this stub, unlike xkas, which assembles those instructions.
                default:
                    return false;
            }
        }

        static bool ParseHex(string Text, int Max, out int Value)
        {
            Value = 0;
            if (Text.Length < 2 || Text.Length > 7 || Text[0] != '$')
                return false;
            return int.TryParse(Text.Substring(1), System.Globalization.NumberStyles.AllowHexSpecifier, null, out Value) && Value <= Max;
        }

        static void Write(byte[] Bytes)
        {
            if (Offset + Bytes.Length > ROM.Length)
                Array.Resize(ref ROM, Offset + Bytes.Length);
            Array.Copy(Bytes, 0, ROM, Offset, Bytes.Length);
            Offset += Bytes.Length;
        }
    }
}
