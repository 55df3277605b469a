/*
 * Writes and reads Zip archives with SharpZipLib. Compress packs a list of files into one new
 * archive, storing each under its bare file name. It returns 0 on success, or -1 after showing the
 * error and deleting the partial archive. Decompress writes every file entry of an archive into
 * one folder, dropping the entry's folders, and shows a message when it finishes or fails.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksum;
namespace FileListView {
    /// <summary>
    /// Zip圧縮、解凍
    /// </summary>
    public class ZipUtil {
        /// <summary>
        /// 圧縮処理
        /// </summary>
        public static int Compress( string outFile, ArrayList files, int level ) {
            Crc32 crc32 = new Crc32();
            ZipOutputStream zipOut      = null; // 出力Zip
            FileStream      fileStreamIn= null; // 入力ファイル
            try {
                string strFile = ""; 
                zipOut = new ZipOutputStream( File.Create( outFile ) );
                // level goes straight to SetLevel, which takes 0 (store) to 9 (best).
                zipOut.SetLevel( level );
                for( int i=0; i<files.Count; i++ ) {
                    strFile = files[i].ToString();
                    fileStreamIn = File.OpenRead( strFile );
                    // Each file is read whole into memory, so its size and CRC32 can be set on the
                    // entry before PutNextEntry.
                    byte[] buffer = new byte[ fileStreamIn.Length ];
                    fileStreamIn.Read( buffer, 0, buffer.Length );
                    string fileName = Path.GetFileName( strFile );
                    // Only the file name is kept, so "C:\a\x.txt" and "C:\b\x.txt" would both
                    // become the entry "x.txt".
                    ZipEntry entry = new ZipEntry( fileName );
                    // The entry time is the moment of packing, not the file's own time.
                    entry.DateTime = DateTime.Now;
                    entry.Size = fileStreamIn.Length;
                    fileStreamIn.Close();
                    crc32.Reset();
                    crc32.Update( buffer );
                    entry.Crc  = crc32.Value;
                    zipOut.PutNextEntry( entry );
                    zipOut.Write( buffer, 0, buffer.Length );
                }
            }catch( Exception ex ) {
                MessageBox.Show( ex.Message );
                if( zipOut != null ) {
                    zipOut.Close();
                    zipOut = null;
                }
                // A partly written archive is deleted, so a failure leaves no output file.
                if( File.Exists( outFile ) ) {
                    File.Delete( outFile );
                }
                return -1;
            }
            finally {
                if( fileStreamIn != null ) {
                    fileStreamIn.Close();
                }
                if( zipOut != null ) {
                    zipOut.Close();
                }
            }
            zipOut.Finish();
            zipOut.Close();
            return 0;
        }
        /// <summary>
        /// 解凍処理
        /// </summary>
        public static void Decompress( string destdir, string inFile ) {
            ZipInputStream  zipIn = null;   // 入力Zip
            FileStream fileStreamOut = null;// 出力ファイル
            try{
                zipIn = new ZipInputStream(File.OpenRead(inFile));
                ZipEntry entry = null; 
                string outFileName = "";
                while( (entry=zipIn.GetNextEntry()) != null ) {
                    //ファイル名
                    string fileName = Path.GetFileName( entry.Name );
                    // Entries are flattened: "docs/a.txt" is written as destdir\a.txt. A directory
                    // entry such as "docs/" has an empty file name and is skipped. File.Create
                    // overwrites, so a later entry with the same name replaces an earlier one.
                    outFileName = destdir + @"\" + fileName;
                    if( fileName != String.Empty ) {
                        fileStreamOut = File.Create( outFileName );
                        int size = 2048;
                        byte[] data = new byte[2048];
                        // Copies in 2048-byte chunks until Read returns 0 at the end of the entry.
                        while( true ) {
                            size = zipIn.Read( data, 0, data.Length );
                            if( size > 0 ) {
                                fileStreamOut.Write( data, 0, size );
                            }else{
                                break;
                            }
                        }
                        fileStreamOut.Close();
                    }
                }
            }catch( Exception ex ) {
                // On an error the message is shown and the finish message is skipped. Files
                // already written stay in destdir.
                MessageBox.Show( ex.Message );
                return;
            }
            finally {
                if( fileStreamOut != null ) {
                    fileStreamOut.Close();
                }
                if( zipIn != null ) {
                    zipIn.Close();
                }
            }
            MessageBox.Show("解凍を終了しました。");
        }
    }
}
