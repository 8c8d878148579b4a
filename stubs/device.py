# Stand-in for the sensor board: a pty, linked here as COM1 or the name given, writing the last line
# typed with "\r\n" over and over; quiet at the end of input, open until ended.
import os, pty, sys, threading

master, slave = pty.openpty()
name = (sys.argv[1:] or ['COM1'])[0]
os.symlink(os.ttyname(slave), name)
line = None

def write():
    while line:
        os.write(master, line)

try:
    for typed in sys.stdin:
        quiet = line is None
        line = typed.rstrip().encode() + b'\r\n'
        if quiet:
            threading.Thread(target=write, daemon=True).start()
    line = None
    threading.Event().wait()
finally:
    os.remove(name)
